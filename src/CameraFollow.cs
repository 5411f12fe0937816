using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Vector3 camOffset;

	Transform room;
	Camera mainCam;
	float defaultCamZPos;

	// Use this for initialization
	void Start ()
	{
		//grab the camera object and its original position. position will be translated to follow player
		mainCam = Camera.main;
		// The scene's z is kept so following only moves x and y.
		defaultCamZPos = mainCam.transform.position.z;

		//grab the room object once only
		room = GameObject.FindGameObjectWithTag ("Room").transform;
	}
	// Update is called once per frame
	void Update ()
	{
		// The offset is added after the z reset, so its z still shifts depth.
		mainCam.transform.position = new Vector3 (room.position.x, room.position.y, defaultCamZPos) + camOffset;
	}
}
