using UnityEngine;
using UnityEngine.UI;

public class PanelUIObjectiveInfo : MonoBehaviour
{
	Text objectiveText;
	LevelObjectiveController objective;

	// Use this for initialization
	void Start ()
	{
		objectiveText = GetComponent<Text> ();
		// The GameController-tagged object must carry LevelObjectiveController.
		objective = GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelObjectiveController> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// damageObjective is the minimum integrity percentage the room must keep.
		objectiveText.text = "keep furniture damage above " + objective.damageObjective + "%";
	}
}
