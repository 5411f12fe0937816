using UnityEngine;

public class RotateObject : MonoBehaviour
{
	public float rotationSpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by frame time, so rotationSpeed is degrees per second about z.
		transform.Rotate (0, 0, rotationSpeed * Time.deltaTime);
	}
}
