using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelChanger : MonoBehaviour
{
	//user specific
	public string nextLevelName;
	public KeyCode nextLevelKeyCode = KeyCode.Space;
	public GameObject resultUI;

	//private stuff
	ExitTriggerDetector exitTrigger;
	Rigidbody2D playerRigid;
	[HideInInspector] //not public to inspector but public to script
	public bool canLoadNextLevel;


	// Use this for initialization
	void Start ()
	{
		resultUI.SetActive (false);
		canLoadNextLevel = false;
		playerRigid = GameObject.FindGameObjectWithTag ("Player").GetComponent<Rigidbody2D> (); 
		exitTrigger = transform.GetComponentInChildren<ExitTriggerDetector> ();
	}

	// Update is called once per frame
	void Update ()
	{
		// Results appear only once the player body is at rest, the exit was reached and the
		// objective has not failed.
		if (exitTrigger.reachedExit && playerRigid.IsSleeping() && !GetComponent<LevelObjectiveController>().blockForExit) {
			resultUI.SetActive (true);
			canLoadNextLevel = true;
		}

		// Key presses before the result screen appears are ignored.
		if (canLoadNextLevel && Input.GetKeyDown (nextLevelKeyCode)) {
			SceneManager.LoadScene (nextLevelName);
		}
	}
}
