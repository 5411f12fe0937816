// The engine's part: builds the scenes that the scripts expect on the stand-in in stubs/, runs one frame
// of 0.1 s a line of standard input and prints what the game shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Reads one line per frame until standard input ends or the game calls Application.Quit, and
	/// prints the shown state after each frame.
	/// </summary>
	static void Main ()
	{
		Start ();
		string line;
		// The quit flag is checked before the next read, so the frame in which the game quits is
		// still printed, but no further line is read.
		while (!Application.quitAsked && (line = Console.ReadLine ()) != null) {
			Frame (line);
			Console.WriteLine (Show ());
		}
		if (Application.quitAsked) {
			Console.WriteLine ("The game asked to quit.");
		}
	}

	public static void Start (string scene = "0")
	{
		// Each Engine.Step adds this to Time.time, so ten input lines make one second of game
		// time.
		Time.deltaTime = 0.1f;
		Engine.Start (Build, scene);
	}

	// A line's words: KeyCode names held this frame, hit:NAME:SPEED, in:NAME and exit.
	public static void Frame (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Only words spelled exactly as a KeyCode name count as held keys; the rest are handled as
		// contacts. Engine.Step delivers those after it has moved the bodies, so their effect on
		// motion shows from the next frame.
		Engine.Step (words.Where (Enum.GetNames<KeyCode> ().Contains).Select (Enum.Parse<KeyCode>), () => {
			foreach (string[] word in words.Select (w => w.Split (':'))) {
				if (word [0] == "hit") {
					// The speed becomes the x of the collision's relative velocity and is read
					// with the invariant culture, so "7.5" works in any locale. A missing speed
					// throws IndexOutOfRangeException and a malformed one FormatException, while
					// an unknown or inactive name is skipped.
					GameObject.Find (word [1])?.SendMessage ("OnCollisionEnter2D", new Collision2D { relativeVelocity = new Vector2 (float.Parse (word [2], CultureInfo.InvariantCulture), 0) });
				} else if (word [0] == "in") {
					// Tells the named trigger that the player's collider stays inside it; with no
					// active Player, the collider passed is null.
					GameObject.Find (word [1])?.SendMessage ("OnTriggerStay2D", Tagged ("Player"));
				} else if (word [0] == "exit") {
					// Only the first active object tagged Room gets the exit contact, on any line
					// that contains the word exit.
					GameObject.FindGameObjectWithTag ("Room")?.SendMessage ("OnTriggerEnter2D", Tagged ("ExitTrigger"));
				}
			}
		});
	}

	static Collider2D Tagged (string tag)
	{
		// Gives null when no active object carries the tag.
		return GameObject.FindGameObjectWithTag (tag)?.GetComponent<Collider2D> ();
	}

	public static string Show ()
	{
		// Lines come in the order FindObjectsOfType returns them, UI texts first and then text
		// meshes. The player, room and camera line appears only in a level, where a Room exists.
		string shown = "scene " + SceneManager.GetActiveScene ().name + "\n";
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text> ()) {
			shown += text.text?.TrimEnd () + "\n";
		}
		foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh> ()) {
			shown += text.text + "\n";
		}
		GameObject room = GameObject.FindGameObjectWithTag ("Room");
		if (room != null) {
			shown += "player " + GameObject.FindGameObjectWithTag ("Player").transform.position + " room " + room.transform.position
				+ " camera " + Camera.main.transform.position + "\nroom shown: " + room.GetComponent<SpriteRenderer> ().enabled
				+ ", fan: " + GameObject.Find ("Fan").transform.eulerAngles.z + "\n";
		}
		// Reports only the first AudioSource's clip, and nothing after the colon when there is
		// none.
		return shown + "music: " + UnityEngine.Object.FindObjectsOfType<AudioSource> ().FirstOrDefault ()?.clip?.name;
	}

	// Scene "0" is the loading screen; any other name is a level.
	public static void Build (string scene)
	{
		// The music object is built in every scene, the loading screen included.
		GameObject music = new GameObject ("Music");
		music.AddComponent<AudioSource> ();
		// Three clips of three seconds each, made by Clip.
		music.AddComponent<MusicPlaylistManager> ().musicbg = new[] { Clip ("Calm"), Clip ("Drive"), Clip ("Rush") };
		if (scene == "0") {
			new GameObject ("Loader").AddComponent<LoadSceneController> ();
			return;
		}
		GameObject result = new GameObject ("Result");
		result.AddComponent<TextMesh> ();
		result.AddComponent<MeshRenderer> ();
		result.AddComponent<IngameUIResultInfo> ().textSortingLayer = 5;
		GameObject game = Make ("GameController", null, "GameController");
		LevelObjectiveController objective = game.AddComponent<LevelObjectiveController> ();
		objective.damageObjective = 30;
		objective.restartDelay = 1;
		LevelChanger changer = game.AddComponent<LevelChanger> ();
		// Levels are numbered, so "1" names "2" as its next level; a scene name that is not an
		// integer throws FormatException here.
		changer.nextLevelName = (int.Parse (scene) + 1).ToString ();
		changer.resultUI = result;
		GameObject room = Make ("Room", game.transform, "Room");
		room.AddComponent<Rigidbody2D> ().drag = 2;
		room.AddComponent<SpriteRenderer> ();
		room.AddComponent<Collider2D> ();
		room.AddComponent<RoomDamageHandler> ();
		room.AddComponent<ExitTriggerDetector> ();
		// The starting hp sum to 250.
		foreach (var (name, health) in new[] { ("Sofa", 150), ("Table", 60), ("Lamp", 40) }) {
			GameObject furniture = Make (name, room.transform, "Untagged");
			furniture.AddComponent<Rigidbody2D> ();
			furniture.AddComponent<FurnitureHealth> ().furnitureHealth = health;
		}
		// Builds one child per RoomMovementTrigger value and names it after that value, so in:NAME
		// can reach it by name.
		foreach (RoomMovement.RoomMovementTrigger side in Enum.GetValues<RoomMovement.RoomMovementTrigger> ()) {
			GameObject trigger = Make (side.ToString (), room.transform, "Untagged");
			trigger.AddComponent<Collider2D> ();
			RoomMovement movement = trigger.AddComponent<RoomMovement> ();
			movement.movementTrigger = side;
			movement.roomMovementSpeed = 20;
		}
		Make ("Fan", room.transform, "Untagged").AddComponent<RotateObject> ().rotationSpeed = 90;
		GameObject player = Make ("Player", null, "Player");
		player.AddComponent<Rigidbody2D> ().drag = 5;
		player.AddComponent<Collider2D> ();
		player.AddComponent<PlayerMovement> ().movementSpeed = 10;
		Make ("Exit", null, "ExitTrigger").AddComponent<Collider2D> ();
		GameObject cam = Make ("Main Camera", null, "MainCamera");
		// The camera starts ten units back on z.
		cam.transform.position = new Vector3 (0, 0, -10);
		cam.AddComponent<Camera> ();
		cam.AddComponent<CameraFollow> ().camOffset = new Vector3 (0, 1, 0);
		Panel<FurnitureHpInfo> ("HpInfo");
		Panel<PanelUIIntegrityInfo> ("Integrity");
		Panel<PanelUIObjectiveInfo> ("Objective");
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name, length = 3 };
	}

	/// <summary>
	/// With a null parent the object is a root, and a scene load clears roots unless they are kept.
	/// </summary>
	static GameObject Make (string name, Transform parent, string tag)
	{
		GameObject made = new GameObject (name) { tag = tag };
		made.transform.parent = parent;
		return made;
	}

	/// <summary>
	/// Each panel puts a Text and one UI script on a root object whose name the tests look up.
	/// </summary>
	static void Panel<T> (string name) where T : Component, new()
	{
		GameObject panel = new GameObject (name);
		panel.AddComponent<Text> ();
		panel.AddComponent<T> ();
	}
}
