using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Vector3 camOffset;

	Transform player;
	Camera mainCam;
	float defaultCamZPos;

	// Use this for initialization
	void Start ()
	{
		//grab the camera object and its original position. position will be translated to follow player
		mainCam = Camera.main;
		// The scene's z is kept so following only moves x and y.
		defaultCamZPos = mainCam.transform.position.z;

		//grab the player object once only
		player = GameObject.FindGameObjectWithTag ("Room").transform;
	}
	// Update is called once per frame
	void Update ()
	{
		// The offset is added after the z reset, so its z still shifts depth.
		mainCam.transform.position = new Vector3 (player.transform.position.x, player.transform.position.y, defaultCamZPos) + camOffset;
	}
}
