/*
 * Plays the example scenes through Host commands and checks the results in the returned screens,
 * in PlayerPrefs, in Engine and Time, and in the objects and GameController._instance. Each test
 * starts with Open, which clears PlayerPrefs, seeds saved ints and builds a new Host. InLevel,
 * Flying and Land build on Open to reach a running level, the flight after Start, and a finished
 * landing. Engine, PlayerPrefs and Time are static and shared by every Host, so the tests run one
 * at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LunarCatsStudio.SuperCombiner;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/jobs.md, played through the example's host from cleared PlayerPrefs.
/// </summary>
public class JobTests {
	/// <summary>
	/// PlayerPrefs outlives each test, so it is cleared first. The seeds are in place before the
	/// Host's first frame, so the menu's startup reads them.
	/// </summary>
	static Host Open (params (string key, int value)[] saved) {
		PlayerPrefs.DeleteAll ();
		foreach ((string key, int value) in saved) {
			PlayerPrefs.SetInt (key, value);
		}
		return new Host ();
	}

	/// <summary>
	/// Any also finds inactive objects, On finds only those active in the hierarchy, and Child
	/// takes a level's child by index: 0 Play, 1 Finish, 2 Tanks.
	/// </summary>
	static GameObject Any (string name) => Engine.objects.Find (o => o.name == name);

	static bool On (string name) => GameObject.Find (name) != null;

	static GameObject Child (int level, int index) => GameController._instance.Levels [level].transform.GetChild (index).gameObject;

	/// <summary>
	/// From the menu into the saved level, through Play, Select and Continue, and one frame.
	/// </summary>
	static Host InLevel (int level, params (string, int)[] saved) {
		// Selectedlevel is set last, so it wins over the same key in saved. The one-frame wait
		// gives the frame in which a requested scene load runs.
		Host host = Open (saved.Append (("Selectedlevel", level)).ToArray ());
		host.Run ("click Play");
		host.Run ("click Select");
		host.Run ("click Continue");
		host.Run ("wait 0.02");
		return host;
	}

	static Host Flying (int level, params (string, int)[] saved) {
		Host host = InLevel (level, saved);
		// 3.1 seconds outlast the 3-second intro that IntroAndSkip checks, so Start is on screen
		// when clicked.
		host.Run ("wait 3.1");
		host.Run ("click Start");
		return host;
	}

	static string Land (Host host) {
		// The helicopter's Collider enters the pad's trigger, and 6.5 seconds cover the parking
		// and the wait for the complete panel. The wait's output, including any ad line, is
		// returned.
		host.Run ("enter Pad Helicopter");
		return host.Run ("wait 6.5");
	}

	[Fact]
	public void MenuOpens () {
		// The saved Score, Levelunlocked 2 and Sound 0 shape the menu on its first frame. Levels 0
		// to 2 are open with Lock hidden, level 3 is locked with Lock shown, the sound button
		// shows Off and the listener is off. Vehicle 0 is saved as unlocked.
		Host host = Open (("Score", 700), ("Levelunlocked", 2), ("Sound", 0));
		Assert.Contains ("Score: 700", host.Screen ());
		Assert.Equal (1, PlayerPrefs.GetInt ("Vehicleunlocked0"));
		Assert.True (Any ("Level2").GetComponent<Button> ().enabled);
		Assert.False (Any ("Level2").transform.GetChild (0).gameObject.activeSelf);
		Assert.False (Any ("Level3").GetComponent<Button> ().enabled);
		Assert.True (Any ("Level3").transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal ("Off", Any ("Sound").GetComponent<Image> ().sprite.name);
		Assert.False (Any ("Camera").GetComponent<AudioListener> ().enabled);
		// After 1.8 seconds the title and the Play button have reached their marker positions,
		// compared as two-decimal strings.
		host.Run ("wait 1.8");
		Assert.Equal (Any ("Titlepos").transform.position.ToString (), Any ("Title").transform.position.ToString ());
		Assert.Equal (Any ("Playbtnpos").transform.position.ToString (), Any ("Play").transform.position.ToString ());
	}

	/// <summary>
	/// The saved level picks the page as level / 5, so 4 → 0, 7 → 1, 12 → 2 and 17 → 3, and only
	/// that page shows.
	/// </summary>
	[Theory]
	[InlineData (4, 0)]
	[InlineData (7, 1)]
	[InlineData (12, 2)]
	[InlineData (17, 3)]
	public void MenuOpensTheSavedLevelsPage (int level, int page) {
		Host host = Open (("Selectedlevel", level));
		host.Run ("click Play");
		host.Run ("click Select");
		for (int i = 0; i < 4; i++) {
			Assert.Equal (i == page, On ("Page" + i));
		}
	}

	[Fact]
	public void RewardedVideo () {
		Host host = Open (("Score", 50));
		// The rewarded video sets rewardvdo to 1, and within a few frames the score rises from 50
		// to 350. A rewardvdo of 2 is then reset to 0 with no further score.
		host.Run ("click Video");
		host.Run ("wait 0.1");
		Assert.Equal (350, PlayerPrefs.GetInt ("Score"));
		PlayerPrefs.SetInt ("rewardvdo", 2);
		host.Run ("wait 0.1");
		Assert.Equal (0, PlayerPrefs.GetInt ("rewardvdo"));
		Assert.Equal (350, PlayerPrefs.GetInt ("Score"));
	}

	[Fact]
	public void Exit () {
		Host host = Open ();
		// Escape opens the exit prompt and a second Escape closes it. No also closes it, and Yes
		// sets Engine.quit.
		host.Run ("key Escape");
		Assert.True (On ("ExitPrompt"));
		host.Run ("key Escape");
		Assert.False (On ("ExitPrompt"));
		host.Run ("click Exit");
		host.Run ("click No");
		Assert.False (On ("ExitPrompt"));
		host.Run ("click Exit");
		host.Run ("click Yes");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void BrowseVehicles () {
		// With vehicle 1 saved, the choice opens on it while it is locked: Buy shows its price of
		// 500 and Select is hidden. With two vehicles, NextVehicle from 1 wraps to 0.
		Host host = Open (("Vehicle", 1));
		string screen = host.Run ("click Play");
		Assert.True (On ("VehicleChoice") && On ("ChoiceCam") && On ("Vehicle1"));
		Assert.False (On ("Select"));
		Assert.Contains ("Price: 500", screen);
		host.Run ("click NextVehicle");
		Assert.True (On ("Vehicle0") && On ("Select"));
		Assert.False (On ("Vehicle1") || On ("Buy"));
		host.Run ("click PreviousVehicle");
		Assert.True (On ("Vehicle1") && On ("Buy"));
	}

	[Fact]
	public void BuyVehicle () {
		// A score of 600 pays the 500 price and leaves 100, and Select appears. From cleared prefs
		// the score is 0, so Buy shows Error, which goes away after about two seconds or on Close.
		Host host = Open (("Score", 600));
		host.Run ("click Play");
		host.Run ("click NextVehicle");
		host.Run ("click Buy");
		Assert.Equal (100, PlayerPrefs.GetInt ("Score"));
		Assert.True (On ("Select"));
		host = Open ();
		host.Run ("click Play");
		host.Run ("click NextVehicle");
		host.Run ("click Buy");
		Assert.True (On ("Error"));
		host.Run ("wait 2.1");
		Assert.False (On ("Error"));
		host.Run ("click Buy");
		host.Run ("click Close");
		Assert.False (On ("Error"));
	}

	[Fact]
	public void ChooseVehicle () {
		// A saved unlock lets Select choose vehicle 1, which is saved. The level pages then open
		// on Page0 and an interstitial is shown.
		Host host = Open (("Vehicleunlocked1", 1));
		host.Run ("click Play");
		host.Run ("click NextVehicle");
		string screen = host.Run ("click Select");
		Assert.Equal (1, PlayerPrefs.GetInt ("Vehicle"));
		Assert.True (On ("Page0"));
		Assert.False (On ("VehicleChoice"));
		Assert.Contains ("interstitial ad shown", screen);
	}

	[Fact]
	public void LevelPagesAndBack () {
		// Page turning wraps: PreviousPage from page 0 shows page 3, and two NextPage clicks from
		// 3 reach 1. BackLevel returns to the vehicle choice, and BackVehicle returns home.
		Host host = Open ();
		host.Run ("click Play");
		host.Run ("click Select");
		host.Run ("click PreviousPage");
		Assert.True (On ("Page3"));
		Assert.False (On ("Page0"));
		host.Run ("click NextPage");
		host.Run ("click NextPage");
		Assert.True (On ("Page1"));
		host.Run ("click BackLevel");
		Assert.True (On ("VehicleChoice"));
		Assert.False (On ("LevelPages"));
		host.Run ("click BackVehicle");
		Assert.True (On ("Home") && On ("HomeCam"));
		Assert.False (On ("VehicleChoice"));
	}

	[Fact]
	public void StartLevel () {
		Host host = Open (("Levelunlocked", 2), ("Selectedlevel", 1));
		host.Run ("click Play");
		host.Run ("click Select");
		// A locked level only prints a message and keeps Selectedlevel at 1. An open level saves
		// its index, shows Loading and loads scene 1 within 0.1 seconds.
		Assert.Contains ("Level3 is locked", host.Run ("click Level3"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Selectedlevel"));
		Assert.Contains ("Loading", host.Run ("click Level2"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Selectedlevel"));
		host.Run ("wait 0.1");
		Assert.Equal (1, Engine.scene);
		Assert.True (On ("Level2"));
		// A fresh Host, with PlayerPrefs cleared, replaces this one.
		InLevel (5);
		Assert.True (On ("Level5"));
	}

	[Fact]
	public void Settings () {
		Host host = Open ();
		host.Run ("click Settings");
		host.Run ("click Accelerometer");
		Assert.Equal (1, PlayerPrefs.GetInt ("Controls"));
		Assert.True (On ("Accelerometer"));
		host.Run ("wait 1.1");
		Assert.False (On ("Accelerometer"));
		host.Run ("click Settings");
		host.Run ("click Steering");
		Assert.Equal (0, PlayerPrefs.GetInt ("Controls"));
		host.Run ("wait 1.1");
		Assert.False (On ("Steering"));
		host.Run ("click Settings");
		host.Run ("click BackSetting");
		Assert.False (On ("BackSetting"));
	}

	[Fact]
	public void Sound () {
		Host host = Open ();
		Image button = Any ("Sound").GetComponent<Image> ();
		AudioListener listener = Any ("Camera").GetComponent<AudioListener> ();
		Assert.True (button.sprite.name == "On" && listener.enabled);
		host.Run ("click Settings");
		host.Run ("click Sound");
		Assert.Equal (0, PlayerPrefs.GetInt ("Sound") + PlayerPrefs.GetInt ("Music"));
		Assert.False (On ("Music") || listener.enabled);
		Assert.Equal ("Off", button.sprite.name);
		host.Run ("wait 1.1");
		Assert.False (On ("Sound"));
		host.Run ("click Settings");
		host.Run ("click Sound");
		Assert.Equal (2, PlayerPrefs.GetInt ("Sound") + PlayerPrefs.GetInt ("Music"));
		Assert.True (On ("Music") && listener.enabled);
		Assert.Equal ("On", button.sprite.name);
	}

	[Fact]
	public void StoreLinks () {
		Host host = Open ();
		Mainmenu menu = Any ("Menu").GetComponent<Mainmenu> ();
		Assert.Contains ("/developer?id=" + menu.AccountName, host.Run ("click More"));
		Assert.Contains ("/details?id=" + menu.PackageName, host.Run ("click Rate"));
	}

	[Fact]
	public void Leaderboard () {
		Assert.Contains ("leaderboard shown", Open ().Run ("click Leaderboard"));
	}

	[Theory]
	[InlineData (2)]
	[InlineData (3)]
	public void LevelStart (int level) {
		// Vehicle 1 is saved and unlocked, so the body parts wear the second material, and one
		// extra frame runs before the checks. Only the selected level is active and the helicopter
		// stands at its Helipos. Odd levels begin with a kinematic helicopter and Tanks shown.
		InLevel (level, ("Vehicle", 1), ("Vehicleunlocked1", 1)).Run ("wait 0.02");
		GameController game = GameController._instance;
		for (int i = 0; i < 20; i++) {
			Assert.Equal (i == level, game.Levels [i].activeSelf);
		}
		Assert.Equal (game.Helipos [level].transform.position, game.Helicopter [0].transform.position);
		foreach (Transform part in Any ("Body").transform) {
			Assert.Same (game.ambulancemat [1], part.GetComponent<MeshRenderer> ().material);
		}
		Assert.Equal (game.Levelobjective [level], game.Objectivetext.text);
		Assert.Equal (0, game.parkingslider.fillAmount);
		bool odd = level % 2 == 1;
		Assert.Equal (odd, game.Helicopter [0].GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal (odd, Child (level, 2).activeSelf);
	}

	[Fact]
	public void IntroAndSkip () {
		// The start panel comes with the end of the 3-second intro: it is absent at about 2.9
		// seconds and present by 3.1, with Skip and IntroCam gone. Skip reaches the same state at
		// once.
		Host host = InLevel (0);
		Assert.True (On ("IntroCam"));
		host.Run ("wait 2.9");
		Assert.False (On ("StartPanel"));
		host.Run ("wait 0.2");
		Assert.True (On ("StartPanel"));
		Assert.False (On ("Skip") || On ("IntroCam"));
		host = InLevel (0);
		host.Run ("click Skip");
		Assert.True (On ("StartPanel"));
		Assert.False (On ("Skip") || On ("IntroCam"));
	}

	[Fact]
	public void StartPlay () {
		// Start hides its panel and shows the HUD, controls, play camera and arrow, and the
		// 60-second clock runs down. Level 0's Tanks appear between 9.9 and 10.1 seconds. In odd
		// level 1 the helicopter is no longer kinematic after Start.
		Host host = Flying (0);
		Assert.False (On ("StartPanel"));
		Assert.True (On ("Hud") && On ("PauseButton") && On ("Controls") && On ("PlayCam") && On ("Arrow"));
		host.Run ("wait 1.5");
		Assert.True (GameController._instance.Gametime < 59);
		host.Run ("wait 8.4");
		Assert.False (Child (0, 2).activeSelf);
		host.Run ("wait 0.2");
		Assert.True (Child (0, 2).activeSelf);
		Flying (1);
		Assert.False (Any ("Helicopter").GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void Countdown () {
		// After 1.5 seconds the clock reads 58, and 59 more seconds run it out. That shows the
		// fail panel, hides the HUD and controls, stops time and shows an interstitial.
		Host host = Flying (0);
		host.Run ("wait 1.5");
		Assert.Equal ("58", GameController._instance.Timetext.text);
		string screen = host.Run ("wait 59");
		Assert.True (On ("FailPanel"));
		Assert.False (On ("Hud") || On ("Controls"));
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("interstitial ad shown", screen);
	}

	[Fact]
	public void PauseResume () {
		// While paused, 11 seconds leave the clock and Tanks unchanged. After Resume, 10.1 seconds
		// bring out Tanks and the clock moves on.
		Host host = Flying (0);
		host.Run ("click Pause");
		Assert.True (On ("PausePanel"));
		Assert.False (On ("Hud"));
		float left = GameController._instance.Gametime;
		host.Run ("wait 11");
		Assert.Equal (left, GameController._instance.Gametime);
		Assert.False (Child (0, 2).activeSelf);
		host.Run ("click Resume");
		Assert.True (On ("Hud"));
		Assert.False (On ("PausePanel"));
		host.Run ("wait 10.1");
		Assert.True (Child (0, 2).activeSelf);
		Assert.True (GameController._instance.Gametime < left);
	}

	public static IEnumerable<object[]> AllLevels () => Enumerable.Range (0, 20).Select (level => new object[] { level });

	[Theory]
	[MemberData (nameof (AllLevels))]
	public void LandAndComplete (int level) {
		Host host = Flying (level, ("Levelunlocked", level), ("Score", 100));
		GameController game = GameController._instance;
		// The pad fills the parking bar at about 0.4 a second, giving 0.35 to 0.45 after one
		// second.
		host.Run ("enter Pad Helicopter");
		host.Run ("wait 1");
		Assert.True (On ("ParkingBar"));
		Assert.InRange (game.parkingslider.fillAmount, 0.35f, 0.45f);
		// By 2.5 seconds the landing has ended: the flight UI, body, play camera and pad are
		// hidden, Finish is shown and the helicopter is kinematic.
		host.Run ("wait 1.5");
		foreach (string name in new[] { "Arrow", "ParkingBar", "Controls", "PauseButton", "Body", "PlayCam", "Pad" }) {
			Assert.False (On (name), name);
		}
		Assert.True (Child (level, 1).activeSelf);
		Assert.True (game.Helicopter [0].GetComponent<Rigidbody> ().isKinematic);
		string screen = host.Run ("wait 4");
		// Each level pays (level + 1) × 250, so level 3 pays 1000, the total becomes 1100 and
		// Levelunlocked rises from 3 to 4. Time taken is 60 minus the whole seconds left.
		int score = (level + 1) * 250;
		Assert.True (On ("CompletePanel"));
		Assert.Equal ("" + score, game.Scoretext.text);
		Assert.Equal ("" + (60 - (int)game.Gametime), game.TimeTakentext.text);
		Assert.Equal ("" + (100 + score), game.TotalScoretext.text);
		Assert.Equal (100 + score, PlayerPrefs.GetInt ("Score"));
		Assert.Equal (level + 1, PlayerPrefs.GetInt ("Levelunlocked"));
		Assert.Contains ("interstitial ad shown", screen);
	}

	[Fact]
	public void LandAndCompleteAnOlderLevelUnlocksNothing () {
		// Completing level 2 with 5 unlocked keeps Levelunlocked at 5.
		Land (Flying (2, ("Levelunlocked", 5)));
		Assert.True (On ("CompletePanel"));
		Assert.Equal (5, PlayerPrefs.GetInt ("Levelunlocked"));
	}

	[Fact]
	public void LandAndCompleteIgnoresAnotherColliderOnThePad () {
		// Only the helicopter's collider starts parking: the car's body on the pad brings neither
		// bar nor panel within 3 seconds.
		Host host = Flying (0);
		host.Run ("enter Pad CarBody");
		host.Run ("wait 3");
		Assert.False (On ("ParkingBar") || On ("CompletePanel"));
	}

	[Fact]
	public void LeaveThePad () {
		Host host = Flying (0);
		Image bar = GameController._instance.parkingslider;
		host.Run ("enter Pad Helicopter");
		host.Run ("wait 1");
		// Leaving the pad hides the bar and resets its fill to 0, so a new entry starts over and
		// again reaches about 0.4 after one second.
		host.Run ("exit Pad Helicopter");
		host.Run ("wait 0.5");
		Assert.False (On ("ParkingBar"));
		Assert.Equal (0, bar.fillAmount);
		host.Run ("enter Pad Helicopter");
		host.Run ("wait 1");
		Assert.InRange (bar.fillAmount, 0.35f, 0.45f);
	}

	[Fact]
	public void Crash () {
		// Health starts at 3 and each counted hit takes 1. A hit 0.5 seconds after a counted one
		// is ignored, while one 1.1 seconds after counts. At 0, the fail panel shows between 0.9
		// and 1.1 seconds later.
		Host host = Flying (0);
		Slider health = GameController._instance.Playerhealth;
		Assert.Equal (3, health.value);
		host.Run ("hit Helicopter CarBody");
		Assert.Equal (2, health.value);
		host.Run ("wait 0.5");
		host.Run ("hit Helicopter CarBody");
		Assert.Equal (2, health.value);
		host.Run ("wait 0.6");
		host.Run ("hit Helicopter CarBody");
		Assert.Equal (1, health.value);
		host.Run ("wait 1.1");
		host.Run ("hit Helicopter CarBody");
		Assert.Equal (0, health.value);
		host.Run ("wait 0.9");
		Assert.False (On ("FailPanel"));
		host.Run ("wait 0.2");
		Assert.True (On ("FailPanel"));
	}

	[Fact]
	public void AfterTheLevel () {
		Host host = Flying (0);
		Land (host);
		host.Run ("click Next");
		host.Run ("wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Selectedlevel"));
		Assert.True (On ("Level1") && On ("IntroCam"));
		Assert.Equal (1, Time.timeScale);
		host.Run ("wait 3.1");
		host.Run ("click Start");
		host.Run ("click Pause");
		host.Run ("click Restart");
		host.Run ("wait 0.1");
		Assert.True (On ("Level1") && On ("IntroCam"));
		Assert.Equal (1, Time.timeScale);
		host.Run ("wait 3.1");
		host.Run ("click Start");
		host.Run ("click Pause");
		host.Run ("click MainMenu");
		host.Run ("wait 0.1");
		Assert.Equal (0, Engine.scene);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void AfterTheLastLevelNextReplaysIt () {
		Host host = Flying (19);
		Land (host);
		host.Run ("click Next");
		host.Run ("wait 0.1");
		Assert.Equal (19, PlayerPrefs.GetInt ("Selectedlevel"));
		Assert.True (On ("Level19"));
	}

	[Fact]
	public void EmergencyLights () {
		Host host = Flying (0);
		host.Run ("click Lights");
		Assert.True (On ("EmergencyLights"));
		host.Run ("click Lights");
		Assert.False (On ("EmergencyLights"));
	}

	[Fact]
	public void Steering () {
		Host host = Flying (0);
		// The steering controls stay off screen until about two seconds after Start, so press
		// would fail before then.
		host.Run ("wait 1.9");
		Assert.False (On ("Up"));
		host.Run ("wait 0.2");
		var buttons = new (string button, string key, float value)[] {
			("Up", "Vertical", 0.35f), ("Down", "Vertical", -0.01f), ("Right", "Horizontal", 0.2f), ("Left", "Horizontal", -0.2f),
			("TurnLeft", "MouseX", 0.05f), ("TurnRight", "MouseX", -0.05f), ("Forward", "MouseY", 0.05f), ("Backward", "MouseY", -0.05f)
		};
		// Each control writes its axis to a PlayerPrefs float while pressed and writes 0 on
		// release. The default of 1 shows the key was written, not missing.
		foreach ((string button, string key, float value) in buttons) {
			host.Run ("press " + button);
			Assert.Equal (value, PlayerPrefs.GetFloat (key));
			host.Run ("release " + button);
			Assert.Equal (0, PlayerPrefs.GetFloat (key, 1));
		}
	}

	[Fact]
	public void PoliceLights () {
		// The police lights alternate: one is at the full 5 and the other at 0, and they swap
		// after a frame.
		Host host = InLevel (0);
		Light left = Any ("LightL").GetComponent<Light> (), right = Any ("LightR").GetComponent<Light> ();
		float first = left.intensity;
		Assert.Equal (5, first + right.intensity);
		Assert.Equal (0, first * right.intensity);
		host.Run ("wait 0.02");
		Assert.Equal (5 - first, left.intensity);
		Assert.Equal (first, right.intensity);
	}

	/// <summary>
	/// Drops the height, so waypoints such as WP2 at y 2 compare by direction on the ground.
	/// </summary>
	static Vector3 Flat (Vector3 v) {
		v.y = 0;
		return v;
	}

	[Fact]
	public void Walker () {
		// The walker faces its velocity, which points flat at one waypoint with speed 3. Once
		// placed on that waypoint, it moves more than 1 unit away within 2 seconds.
		Host host = InLevel (0);
		Transform walker = Any ("Walker").transform;
		Vector3 velocity = walker.GetComponent<Rigidbody> ().velocity;
		Assert.True ((walker.rotation.forward - Vector3.Normalize (velocity)).magnitude < 0.001f);
		Transform target = Array.Find (walker.GetComponent<SkinnedMeshMovements> ().waypoints,
			w => (Vector3.Normalize (Flat (w.position - walker.position)) - Vector3.Normalize (velocity)).magnitude < 0.001f);
		Assert.True ((Flat (3 * Vector3.Normalize (target.position - walker.position)) - velocity).magnitude < 0.01f);
		walker.position = target.position;
		host.Run ("wait 2");
		Assert.True (Flat (walker.position - target.position).magnitude > 1);
	}

	[Fact]
	public void TrafficStop () {
		// CarBody entering the zone tagged Player makes the car kinematic, and leaving frees it.
		// Once the zone is untagged, it no longer stops the car.
		Host host = InLevel (0);
		Rigidbody car = Any ("Car").GetComponent<Rigidbody> ();
		host.Run ("enter StopZone CarBody");
		Assert.True (car.isKinematic);
		host.Run ("exit StopZone CarBody");
		Assert.False (car.isKinematic);
		Any ("StopZone").tag = "Untagged";
		host.Run ("enter StopZone CarBody");
		Assert.False (car.isKinematic);
	}

	[Fact]
	public void TruckTrigger () {
		// The truck's trigger prints a line that starts with "enter".
		Assert.StartsWith ("enter", InLevel (0).Run ("enter Truck Helicopter"));
	}

	[Fact]
	public void CombinedMesh () {
		// Level start removes House1, queued by RemoveMeshFromCombined, leaving House0 and House2.
		InLevel (0);
		List<GameObject> combined = Any ("City").GetComponent<CombinedMeshModification> ().combined;
		Assert.Equal (new[] { "House0", "House2" }, combined.Select (o => o.name));
	}

	[Fact]
	public void PathGizmos () {
		// The gizmos draw a line between each pair of consecutive checkpoints at (5i, 0, i²) and a
		// 0.3 sphere at each line's end, so four checkpoints give three of each.
		string[] log = InLevel (0).Run ("gizmos").Split ('\n');
		Assert.Equal (new[] { "line (0.00, 0.00, 0.00) (5.00, 0.00, 1.00)", "line (5.00, 0.00, 1.00) (10.00, 0.00, 4.00)", "line (10.00, 0.00, 4.00) (15.00, 0.00, 9.00)" },
			log.Where (l => l.StartsWith ("line ")));
		Assert.Equal (new[] { "sphere (5.00, 0.00, 1.00) 0.3", "sphere (10.00, 0.00, 4.00) 0.3", "sphere (15.00, 0.00, 9.00) 0.3" },
			log.Where (l => l.StartsWith ("sphere ")));
	}
}
