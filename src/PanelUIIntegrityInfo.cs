using UnityEngine;
using UnityEngine.UI;

public class PanelUIIntegrityInfo : MonoBehaviour
{
	Text integrityHp;
	RoomDamageHandler room;

	// Use this for initialization
	void Start ()
	{
		room = GameObject.FindGameObjectWithTag ("Room").GetComponent<RoomDamageHandler> ();
		integrityHp = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Shows the whole-number percentage that RoomDamageHandler last computed.
		integrityHp.text = "Furniture integrity: " + room.actualIntegrityPercentage + "%";
	}
}
