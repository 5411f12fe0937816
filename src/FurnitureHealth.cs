/*
 * Tracks one furniture piece's hit points: each collision subtracts its relative speed as damage,
 * capped per hit, and the remaining health can be read as a whole percentage of the starting
 * value.
 */
using UnityEngine;

public class FurnitureHealth : MonoBehaviour
{
	//public
	public int furnitureHealth;
	[Tooltip ("in percents derived from max furniture health")]
	[Range (0.05f, 0.9f)]
	public float maxDmgTreshold = 0.1f;
	//private
	[HideInInspector] //not public to inspector but public to script
	public int actualHP;
	Rigidbody2D rigid;

	void Awake ()
	{
		actualHP = furnitureHealth;
		rigid = GetComponent<Rigidbody2D> ();

	}

	void Update ()
	{
		if (actualHP <= 0) {
			actualHP = 0;
		}
	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		int dmg = (int)coll.relativeVelocity.magnitude;
		// Caps each hit: with furnitureHealth 100 and threshold 0.1, a hit at speed 25 removes
		// only 10, while a hit at speed 6 removes 6.
		if (dmg > furnitureHealth * maxDmgTreshold) {
			actualHP -= (int)(furnitureHealth * maxDmgTreshold);
		} else {
			actualHP -= dmg;
		}
	}
	public int getActualIntegrityPercentage ()
	{
		return (int)(100.0f / furnitureHealth * actualHP);
	}
}
