/*
 * Pushes the player's Rigidbody2D with a force of movementSpeed along each direction whose
 * configured key is held, checking the keys every frame.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	//publics-values
	public KeyCode moveLeft = KeyCode.LeftArrow;
	public KeyCode moveRight = KeyCode.RightArrow;
	public KeyCode moveUp = KeyCode.UpArrow;
	public KeyCode moveDown = KeyCode.DownArrow;

	public float movementSpeed;
	/// <summary>
	/// Passed to every AddForce call; Force spreads movementSpeed over time, while Impulse applies
	/// it at once.
	/// </summary>
	public ForceMode2D forceMode;
	//privates
	Rigidbody2D rigid;

	// Use this for initialization
	void Start ()
	{
		rigid = GetComponent<Rigidbody2D> ();
	}
	// Update is called once per frame
	void Update ()
	{
		// Each key is checked on its own, so opposite keys cancel out and two perpendicular keys
		// give a diagonal push.
		if (Input.GetKey (moveLeft)) {
			rigid.AddForce (new Vector2 (-movementSpeed, 0), forceMode);
		}
		if (Input.GetKey (moveRight)) {
			rigid.AddForce (new Vector2 (movementSpeed, 0), forceMode);
		}
		if (Input.GetKey (moveUp)) {
			rigid.AddForce (new Vector2 (0, movementSpeed), forceMode);
		}
		if (Input.GetKey (moveDown)) {
			rigid.AddForce (new Vector2 (0, -movementSpeed), forceMode);
		}
	}
}
