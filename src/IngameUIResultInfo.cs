/*
 * Fills a TextMesh with each furniture piece's integrity percentage, or "destroyed", then adds a
 * next-level prompt, rebuilding the whole text every frame.
 */
using UnityEngine;

public class IngameUIResultInfo : MonoBehaviour
{
	public int textSortingLayer;

	TextMesh results;
	FurnitureHealth[] furniture;

	// Use this for initialization
	void Start ()
	{
		results = GetComponent<TextMesh> ();
		results.text = string.Empty;
		furniture = GameObject.FindGameObjectWithTag ("Room").GetComponentsInChildren<FurnitureHealth> ();
		// Uses textSortingLayer as this renderer's order within its sorting layer.
		GetComponent<MeshRenderer> ().sortingOrder = textSortingLayer;

	}

	// Update is called once per frame
	void Update ()
	{
		results.text = string.Empty;
		foreach (FurnitureHealth hp in furniture) {
			float hpPerc = hp.getActualIntegrityPercentage ();
			// The percentage is already truncated to int, so a piece with under 1% left reads as
			// destroyed.
			if (hpPerc > 0) {
				results.text += hp.gameObject.name + ": " + hp.getActualIntegrityPercentage () + "% \n";
			} else {
				results.text += hp.gameObject.name + ": destroyed \n";
			}
		}
		results.text += "Press space to next level";
	}
}
