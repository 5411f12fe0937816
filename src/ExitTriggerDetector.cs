using UnityEngine;

public class ExitTriggerDetector : MonoBehaviour
{
	[HideInInspector] //not public to inspector but public to script
	public bool reachedExit;

	// Use this for initialization
	void Start ()
	{
		reachedExit = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		// Once set this stays true; leaving the trigger does not clear it.
		if (coll.tag == "ExitTrigger") {
			reachedExit = true;
		}
	}
}
