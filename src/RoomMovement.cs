/*
 * Acts as a trigger zone. While the Player-tagged collider stays inside it, it pushes the parent's
 * Rigidbody2D toward the side named by movementTrigger, with force roomMovementSpeed, each time
 * the stay is reported.
 */
using UnityEngine;

public class RoomMovement : MonoBehaviour
{
	//publics
	public RoomMovementTrigger movementTrigger;
	public float roomMovementSpeed;
	//privates
	Rigidbody2D rigid;

	// Use this for initialization
	void Start ()
	{
		// The force goes to the parent's body, so this object must be a child of the rigidbody it
		// moves.
		rigid = transform.parent.GetComponent<Rigidbody2D> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerStay2D (Collider2D Coll)
	{
		if (Coll.tag == "Player") {
			switch (movementTrigger) {
			case RoomMovementTrigger.Left:
				rigid.AddForce (new Vector2 (-roomMovementSpeed, 0));
				break;
			case RoomMovementTrigger.Right:
				rigid.AddForce (new Vector2 (roomMovementSpeed, 0));
				break;
			case RoomMovementTrigger.Top:
				rigid.AddForce (new Vector2 (0, roomMovementSpeed));
				break;
			// Bot pushes along negative y.
			case RoomMovementTrigger.Bot:
				rigid.AddForce (new Vector2 (0, -roomMovementSpeed));
				break;
			}
		}
	}

	public enum RoomMovementTrigger
	{
		Left,
		Right,
		Top,
		Bot
	}
}
