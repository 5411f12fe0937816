using UnityEngine;

public class RoomDamageHandler : MonoBehaviour
{
	FurnitureHealth[] furnitures;
	float maxFurnitureHp;
	float actualFurnitureHP;
	[HideInInspector] //not public to inspector but public to script
	public int actualIntegrityPercentage;


	// Use this for initialization
	void Start ()
	{
		furnitures = transform.GetComponentsInChildren<FurnitureHealth> ();
		foreach (FurnitureHealth hp in furnitures) {
			// The maximum is summed from actualHP, so FurnitureHealth.Awake must already have set
			// it.
			maxFurnitureHp += hp.actualHP;
		}
		actualFurnitureHP = maxFurnitureHp;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// E.g. 300 max and 150 now gives 50, truncated.
		actualIntegrityPercentage = (int)(100.0f / maxFurnitureHp * getActualFurnitureHp ());
	}

	float getActualFurnitureHp ()
	{
		float actualHp = 0;
		foreach (FurnitureHealth hp in furnitures) {
			actualHp += hp.actualHP;
		} 
		return actualHp;
	}
}
