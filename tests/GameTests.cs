// The game, played through the example's scene builder and frame step.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// All tests share the engine's static state, so parallel runs are turned off and each test begins
/// with Game.Start.
/// </summary>
public class GameTests
{
	// A freshly built level "1" after its first frame.
	static void Level ()
	{
		// Starting at level "1" skips the loading screen. The one empty frame runs Awake, Start
		// and Update, so the scripts are set up before a test acts.
		Game.Start ("1");
		Game.Frame ("");
	}

	static void Frames (int count, string line = "")
	{
		for (int i = 0; i < count; i++) {
			Game.Frame (line);
		}
	}

	static T Get<T> (string name)
	{
		// Throws NullReferenceException when no active object has the name.
		return GameObject.Find (name).GetComponent<T> ();
	}

	static string Scene { get { return SceneManager.GetActiveScene ().name; } }

	/// <summary>
	/// One frame of hits at speed 99 on all three pieces of furniture.
	/// </summary>
	const string Wreck = "hit:Sofa:99 hit:Table:99 hit:Lamp:99";

	[Fact]
	public void LoadingScreenLoadsLevelOneAfterOneAndAHalfSeconds ()
	{
		Game.Start ();
		// Fourteen frames are 1.4 s, still on the loading screen; three more pass 1.5 s, and the
		// load runs at the end of a frame.
		Frames (14);
		Assert.Equal ("0", Scene);
		Frames (3);
		Assert.Equal ("1", Scene);
	}

	[Fact]
	public void OneMusicPlayerLastsAcrossScenesAndPlaysTheClipsInTurn ()
	{
		Game.Start ();
		Game.Frame ("");
		MusicPlaylistManager music = UnityEngine.Object.FindObjectsOfType<MusicPlaylistManager> ().Single ();
		AudioClip first = music.audioSource.clip;
		// With twenty frames in all the game has reached level 1, where the same manager and the
		// same clip must still be found.
		Frames (19);
		Assert.Equal ("1", Scene);
		Assert.Same (music, UnityEngine.Object.FindObjectsOfType<MusicPlaylistManager> ().Single ());
		Assert.Same (first, music.audioSource.clip);
		for (int turn = 0; turn < music.musicbg.Length; turn++) {
			int playing = Array.IndexOf (music.musicbg, music.audioSource.clip);
			// Runs frames until the three-second clip ends, then one more so the manager can
			// switch; the expected index wraps from the last clip to the first.
			while (music.audioSource.isPlaying) {
				Game.Frame ("");
			}
			Game.Frame ("");
			Assert.Equal ((playing + 1) % music.musicbg.Length, Array.IndexOf (music.musicbg, music.audioSource.clip));
		}
	}

	[Fact]
	public void ArrowsPushThePlayerOppositeKeysCancelAndDiagonalsCombine ()
	{
		Level ();
		Rigidbody2D body = Get<Rigidbody2D> ("Player");
		// Opposite arrows held together leave the player at rest.
		Game.Frame ("LeftArrow RightArrow UpArrow DownArrow");
		Assert.True (body.IsSleeping ());
		Game.Frame ("RightArrow UpArrow");
		Assert.True (body.velocity.x > 0 && body.velocity.x == body.velocity.y);
		Game.Frame ("LeftArrow DownArrow");
		Assert.True (body.velocity.x < 0 && body.velocity.x == body.velocity.y);
	}

	[Theory]
	[InlineData ("Left", -1, 0)]
	[InlineData ("Right", 1, 0)]
	[InlineData ("Top", 0, 1)]
	[InlineData ("Bot", 0, -1)]
	public void StandingInARoomTriggerPushesTheRoomThatWay (string trigger, int x, int y)
	{
		Level ();
		// The push is a contact, delivered after that frame has already moved the bodies, so a
		// second frame is needed before the room's position shows it.
		Game.Frame ("in:" + trigger);
		Game.Frame ("");
		Vector3 room = GameObject.Find ("Room").transform.position;
		Assert.Equal ((x, y), (Math.Sign (room.x), Math.Sign (room.y)));
	}

	[Fact]
	public void CameraTakesTheRoomsXAndYKeepsItsZAndAddsTheOffset ()
	{
		Level ();
		Game.Frame ("in:Right in:Top");
		// Read before the next frame, because Engine.Step runs every behaviour phase before it
		// moves the bodies, so the camera can only have seen the room where it stood before that
		// move.
		Vector3 room = GameObject.Find ("Room").transform.position;
		Game.Frame ("");
		Vector3 cam = Camera.main.transform.position;
		Assert.Equal ((room.x, room.y + 1, -10f), (cam.x, cam.y, cam.z));
	}

	[Fact]
	public void AHitCostsItsSpeedInHpAndThePanelShowsIt ()
	{
		Level ();
		// Two hits at speed 7 take 14 of the sofa's 150 hp, leaving 136; the empty frame lets the
		// panel redraw.
		Frames (2, "hit:Sofa:7");
		Game.Frame ("");
		Assert.Equal ("Sofa hp:136\nTable hp:60\nLamp hp:40\n", Get<Text> ("HpInfo").text);
	}

	[Fact]
	public void AHitCostsAtMostItsCapAndHpStopsAtZero ()
	{
		Level ();
		FurnitureHealth lamp = Get<FurnitureHealth> ("Lamp");
		Game.Frame ("hit:Lamp:99");
		// Speed 99 costs the lamp only 4 of its 40 hp. Ten more such hits would take 40 from the
		// remaining 36, but hp stops at 0.
		Assert.Equal (36, lamp.actualHP);
		Frames (10, "hit:Lamp:99");
		Game.Frame ("");
		Assert.Equal (0, lamp.actualHP);
	}

	[Fact]
	public void PanelsShowIntegrityAgainstTheStartAndTheObjective ()
	{
		Level ();
		Game.Frame ("hit:Sofa:10 hit:Lamp:2");
		Game.Frame ("");
		// Twelve hp lost out of 250 in all leaves 95.2 percent, shown as 95%.
		Assert.Equal ("Furniture integrity: 95%", Get<Text> ("Integrity").text);
		Assert.Equal ("keep furniture damage above 30%", Get<Text> ("Objective").text);
	}

	[Fact]
	public void IntegrityUnderTheObjectiveHidesTheRoomAndReloadsTheLevelAfterTheDelay ()
	{
		Level ();
		Frames (9, Wreck);
		Assert.False (Get<SpriteRenderer> ("Room").enabled || Get<Collider2D> ("Room").enabled);
		// With restartDelay at 1, the room is still hidden eight frames after the failure, and
		// five frames later the level is rebuilt with full hp.
		Frames (8);
		Assert.False (Get<SpriteRenderer> ("Room").enabled);
		Frames (5);
		Assert.True (Get<SpriteRenderer> ("Room").enabled);
		Assert.Equal (150, Get<FurnitureHealth> ("Sofa").actualHP);
	}

	[Fact]
	public void RReloadsTheLevelAndEscapeQuits ()
	{
		Level ();
		Game.Frame ("hit:Sofa:10");
		// The reload runs at the end of the R frame, and the empty frame after it sets up the new
		// scripts.
		Game.Frame ("R");
		Game.Frame ("");
		Assert.Equal (150, Get<FurnitureHealth> ("Sofa").actualHP);
		Assert.False (Application.quitAsked);
		Game.Frame ("Escape");
		Assert.True (Application.quitAsked);
	}

	[Fact]
	public void AtTheExitWithThePlayerAtRestTheResultShowsAndSpaceLoadsTheNextLevel ()
	{
		Level ();
		Game.Frame ("exit");
		Game.Frame ("");
		Assert.NotNull (GameObject.Find ("Result"));
		Game.Frame ("Space");
		Assert.Equal ("2", Scene);
	}

	[Fact]
	public void NoResultNorNextLevelBeforeTheExitWhileThePlayerMovesOrAfterAFailedObjective ()
	{
		Level ();
		Game.Frame ("Space");
		// The arrow gives the player speed in the same frame as the exit, so no result shows.
		Game.Frame ("RightArrow exit");
		Game.Frame ("Space");
		Assert.Null (GameObject.Find ("Result"));
		Assert.Equal ("1", Scene);
		Level ();
		Frames (9, Wreck);
		Game.Frame ("exit");
		Game.Frame ("");
		Assert.Null (GameObject.Find ("Result"));
	}

	[Fact]
	public void ResultListsEachFurnitureUnderOnePercentAsDestroyedAtTheSortingOrder ()
	{
		Level ();
		Frames (9, "hit:Sofa:99");
		// The sofa, below 1 percent of its hp, reads destroyed; the lamp's loss of 4 of its 40 hp
		// leaves 90%.
		Game.Frame ("hit:Sofa:14 hit:Lamp:4 exit");
		Frames (3);
		Assert.Equal ("Sofa: destroyed \nTable: 100% \nLamp: 90% \nPress space to next level", Get<TextMesh> ("Result").text);
		Assert.Equal (5, Get<MeshRenderer> ("Result").sortingOrder);
	}

	[Fact]
	public void FanTurnsAtRotationSpeedDegreesASecond ()
	{
		Level ();
		Frames (2);
		// Level's frame plus two more make three updates of 0.1 s at 90 degrees a second: 27
		// degrees.
		Assert.Equal (27f, GameObject.Find ("Fan").transform.eulerAngles.z, 3);
	}
}
