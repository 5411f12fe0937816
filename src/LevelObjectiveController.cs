using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelObjectiveController : MonoBehaviour
{
	//user specific
	public int damageObjective;
	public float restartDelay;
	//private stuff
	[HideInInspector] //not public to inspector but public to script
	public bool blockForExit;
	GameObject room;
	RoomDamageHandler roomDamage;
	SpriteRenderer roomSr;
	Collider2D roomColl;

	// Use this for initialization
	void Start ()
	{
		blockForExit = false;
		room = GameObject.FindGameObjectWithTag ("Room");
		roomDamage = room.GetComponent<RoomDamageHandler> ();
		roomSr = room.GetComponent<SpriteRenderer> ();
		roomColl = room.GetComponent<Collider2D> ();
	}

	/// <summary>
	/// LateUpdate runs after every Update, so this reads integrity that RoomDamageHandler already
	/// computed this frame.
	/// </summary>
	void LateUpdate ()
	{
		//if current room integrity is lower than objektive then block exiting and restert level after delay
		if (roomDamage.actualIntegrityPercentage < damageObjective) {
			// blockForExit keeps LevelChanger from offering the next level.
			blockForExit = true;
			roomColl.enabled = false;
			roomSr.enabled = false;
			if (restartDelay > 0) {
				// restartDelay counts down in place; reloading the scene restores its inspector
				// value.
				restartDelay -= Time.deltaTime;
			} else {
				restartScene ();
			}
		}

		//determine if input is given for restart
		if (Input.GetKeyDown (KeyCode.R)) {
			restartScene ();
		}

		//quit game if esc is pressed
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	void restartScene ()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}
}
