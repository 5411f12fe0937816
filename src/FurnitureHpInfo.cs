/*
 * Lists each FurnitureHealth under the Room-tagged object in a UI Text, one name-and-hp line per
 * piece, rebuilt every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FurnitureHpInfo : MonoBehaviour
{
	FurnitureHealth[] furnitures;
	Text hpText;

	// Use this for initialization
	void Start ()
	{
		hpText = GetComponent<Text> ();
		GameObject room = GameObject.FindGameObjectWithTag ("Room");
		furnitures = room.GetComponentsInChildren<FurnitureHealth> ();
	}

	// Update is called once per frame
	void Update ()
	{
		// Cleared first so lines from earlier frames don't pile up.
		hpText.text = string.Empty;
		foreach (FurnitureHealth hp in furnitures) {
			hpText.text += hp.gameObject.name + " hp:" + hp.actualHP + "\n";
		}
	}
}
