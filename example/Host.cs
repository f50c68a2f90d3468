// The host: plays the Unity player's part. It builds the two scenes as their (unwritten) scene files
// would wire them, runs frames at 60 a second, and turns typed commands into taps, key presses,
// waits and physics contacts. Run says what the command printed, then the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LunarCatsStudio.SuperCombiner;
using UnityEngine;
using UnityEngine.UI;

public class Host {
	/// <summary>
	/// Each frame advances 1/60 of a second, so "wait 0.5" runs 30 calls of Engine.Frame.
	/// </summary>
	const float Step = 1f / 60;
	/// <summary>
	/// Maps a steering control's name to the handlers for its press and release. Steer fills it
	/// while the level scene is built, and Engine.build clears it before every build, so after a
	/// return to the menu no level control can be pressed. An unknown name makes press or release
	/// throw KeyNotFoundException, which Main prints.
	/// </summary>
	readonly Dictionary<string, (Action down, Action up)> steering = new Dictionary<string, (Action, Action)> ();

	/// <summary>
	/// Prints the first screen, then runs one command per input line until Application.Quit has set
	/// Engine.quit, input ends or the line is "quit". A failing command prints only its exception
	/// message, and the loop goes on.
	/// </summary>
	public static void Main () {
		Host host = new Host ();
		Console.Write (host.Screen ());
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			try {
				Console.Write (host.Run (line));
			} catch (Exception e) {
				Console.WriteLine (e.Message);
			}
		}
	}

	public Host () {
		// The builder is installed before the first load. LoadLevel only records the index, and
		// the Frame call below does the load: it destroys every object, builds the scene, sends
		// Awake, then runs Start and Update.
		Engine.build = level => {
			steering.Clear ();
			if (level == 0) {
				Menu ();
			} else {
				Level ();
			}
		};
		// Engine is static and outlives a Host, so a quit flag left by an earlier host, such as
		// one whose Yes button was clicked, is cleared here.
		Engine.quit = false;
		Application.LoadLevel (0);
		Engine.Frame (Step);
	}

	/// <summary>
	/// Everything the command prints, Debug.Log included, goes to the log and comes back ahead of
	/// the screen. The old writer is restored in finally even when Do throws; the exception then
	/// leaves Run and no screen is returned.
	/// </summary>
	public string Run (string command) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			// Empty entries are dropped so that repeated spaces make no empty words. A blank
			// command leaves no words, so words [0] throws.
			Do (command.Split (' ', StringSplitOptions.RemoveEmptyEntries));
		} finally {
			Console.SetOut (console);
		}
		return log + Screen ();
	}

	void Do (string[] words) {
		// These commands need no object on screen as their first argument, so they return before
		// Named checks it.
		switch (words [0]) {
		case "wait":
			// The frame count is the seconds times 60, truncated: "wait 0.02" gives 1.2, so one
			// frame, and "wait 0.01" gives none.
			for (int i = (int)(float.Parse (words [1], CultureInfo.InvariantCulture) * 60); i > 0; i--) {
				Engine.Frame (Step);
			}
			return;
		case "key":
			// Runs one frame with the key held, so Input.GetKeyDown reports it for that frame
			// only. Enum.Parse throws on a name that KeyCode lacks.
			Engine.Frame (Step, Enum.Parse<KeyCode> (words [1]));
			return;
		case "gizmos":
			// Iterates over a snapshot, since a handler could add or destroy objects. Inactive
			// objects get no message.
			foreach (GameObject o in Engine.objects.ToArray ()) {
				if (o.activeInHierarchy) {
					o.SendMessage ("OnDrawGizmos", null);
				}
			}
			return;
		case "show":
			// Searches inactive objects as well and takes the first in creation order. When no
			// object has the name, Named throws the not-on-screen error.
			GameObject shown = Engine.objects.Find (o => o.name == words [1]) ?? Named (words [1]);
			Light light = shown.GetComponent<Light> ();
			Rigidbody body = shown.GetComponent<Rigidbody> ();
			// Light and Rigidbody details are printed only when the object has those components.
			Console.WriteLine (shown.name + " at " + shown.transform.position + (shown.activeInHierarchy ? " active" : " inactive")
				+ (light != null ? " intensity " + light.intensity : "")
				+ (body != null ? " kinematic " + body.isKinematic + " velocity " + body.velocity : ""));
			return;
		}
		// Every command from here needs its first argument active in the hierarchy. That includes
		// press and release, whose handlers come from steering, so a control under a hidden
		// Controls cannot be pressed.
		GameObject target = Named (words [1]);
		switch (words [0]) {
		case "click":
			Button button = target.GetComponent<Button> () ?? throw new ArgumentException (words [1] + " is not a button");
			// A disabled Button stands for a locked one: the click prints a message instead of
			// calling the handler.
			if (button.enabled) {
				button.onClick ();
			} else {
				Console.WriteLine (words [1] + " is locked");
			}
			break;
		case "press":
			steering [words [1]].down ();
			break;
		case "release":
			steering [words [1]].up ();
			break;
		case "enter":
			// The second object's Collider, or null when it has none, is passed to OnTriggerEnter
			// of each script on the first object, as in "enter Pad Helicopter".
			target.SendMessage ("OnTriggerEnter", Named (words [2]).GetComponent<Collider> ());
			break;
		case "exit":
			target.SendMessage ("OnTriggerExit", Named (words [2]).GetComponent<Collider> ());
			break;
		case "hit":
			// The other collider is wrapped in a Collision, which is the argument OnCollisionEnter
			// takes.
			target.SendMessage ("OnCollisionEnter", new Collision { collider = Named (words [2]).GetComponent<Collider> () });
			break;
		default:
			throw new ArgumentException ("unknown command " + words [0]);
		}
	}

	/// <summary>
	/// Only objects active in the hierarchy count. When names repeat, as "Restart" does on three
	/// panels, the first object made wins.
	/// </summary>
	static GameObject Named (string name) {
		return GameObject.Find (name) ?? throw new ArgumentException (name + " is not on screen");
	}

	/// <summary>
	/// The loaded scene, then every active object under its Canvas, indented by depth.
	/// </summary>
	public string Screen () {
		// Both scenes make an active Canvas; without one, Find returns null and this line throws.
		StringWriter screen = new StringWriter ();
		screen.WriteLine ("scene " + Engine.scene);
		Print (screen, GameObject.Find ("Canvas").transform, 0);
		return screen.ToString ();
	}

	static void Print (StringWriter screen, Transform parent, int depth) {
		// An inactive child is skipped together with its whole subtree. Each line is the name,
		// indented two spaces per depth, then any Text, the Slider value, the Image's sprite name
		// or its fill to two decimals, and "(locked)" for a disabled Button. A HUD text one level
		// below the Canvas children reads like "  Time: 58".
		foreach (Transform child in parent) {
			GameObject o = child.gameObject;
			if (!o.activeSelf) {
				continue;
			}
			Text text = o.GetComponent<Text> ();
			Slider slider = o.GetComponent<Slider> ();
			Image image = o.GetComponent<Image> ();
			Button button = o.GetComponent<Button> ();
			screen.WriteLine (new string (' ', 2 * depth) + o.name
				+ (text != null ? ": " + text.text : "")
				+ (slider != null ? ": " + slider.value.ToString (CultureInfo.InvariantCulture) : "")
				+ (image != null ? ": " + (image.sprite?.name ?? image.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture)) : "")
				+ (button != null && !button.enabled ? " (locked)" : ""));
			Print (screen, child, depth + 1);
		}
	}

	/// <summary>
	/// SetActive calls Engine.Wake, which does nothing while a scene is being built, so scripts get
	/// Awake only after the whole scene is wired.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		GameObject o = new GameObject (name);
		o.transform.SetParent (parent?.transform);
		o.SetActive (active);
		return o;
	}

	/// <summary>
	/// Sets the world position; moving the parent later does not move this object.
	/// </summary>
	static GameObject At (string name, float x, float y, float z, GameObject parent = null) {
		GameObject o = Obj (name, parent);
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	static GameObject Btn (GameObject parent, string name, Action click) {
		GameObject o = Obj (name, parent);
		o.AddComponent<Button> ().onClick = click;
		return o;
	}

	static Text Txt (GameObject parent, string name) {
		return Obj (name, parent).AddComponent<Text> ();
	}

	/// <summary>
	/// The control is a plain object, not a Button, so it is driven by press and release rather
	/// than click. Its name must be unique within steering.
	/// </summary>
	void Steer (GameObject parent, string name, Action down, Action up) {
		Obj (name, parent);
		steering [name] = (down, up);
	}

	/// <summary>
	/// Scene 0, the main menu.
	/// </summary>
	static void Menu () {
		Obj ("Camera").AddComponent<AudioListener> ();
		GameObject[] cams = { Obj ("HomeCam"), Obj ("ChoiceCam", null, false) };
		GameObject title = At ("Title", 0, 10, 0), titlepos = At ("Titlepos", 0, 3, 0), playbtnpos = At ("Playbtnpos", 0, -2, 0);
		GameObject music = Obj ("Music");
		AudioSource click = Obj ("Click").AddComponent<AudioSource> ();
		GameObject[] vehicles = { Obj ("Vehicle0", null, false), Obj ("Vehicle1", null, false) };
		Mainmenu m = Obj ("Menu").AddComponent<Mainmenu> ();
		m.Cams = cams;
		m.Title = title;
		m.Titlepos = titlepos;
		m.Playbtnpos = playbtnpos;
		m.Musicobj = music;
		m.Soundobj = click;
		m.Vehicle = vehicles;
		m.vehicleprice = new[] { 0, 500 };
		m.onoff = new[] { new Sprite { name = "On" }, new Sprite { name = "Off" } };
		m.AccountName = "Example+Studio";
		m.PackageName = "com.example.heliambulance";

		GameObject canvas = Obj ("Canvas");
		GameObject home = Obj ("Home", canvas);
		m.ScoreText = Txt (home, "Score");
		m.Playbtn = Btn (home, "Play", m.play);
		Btn (home, "Settings", m.Setting);
		Btn (home, "More", m.More);
		Btn (home, "Rate", m.Rateus);
		Btn (home, "Video", m.Watchvideo);
		Btn (home, "Leaderboard", m.Leaderboard);
		Btn (home, "Exit", m.Exitconfirmation);

		GameObject choice = Obj ("VehicleChoice", canvas, false);
		Btn (choice, "PreviousVehicle", m.PreviousVehicle);
		Btn (choice, "NextVehicle", m.NextVehicle);
		m.Buybtn = new[] { Btn (choice, "Select", m.vehicleselect), Btn (choice, "Buy", m.buyvhicle) };
		m.vehiclepricetxt = Txt (m.Buybtn [1], "Price");
		m.Errortext = Obj ("Error", choice, false);
		Btn (m.Errortext, "Close", m.charactererrorclose);
		Btn (choice, "BackVehicle", m.backvehicle);

		GameObject pages = Obj ("LevelPages", canvas, false);
		m.Levels = new GameObject[4];
		m.levelobj = new GameObject[20];
		for (int i = 0; i < 20; i++) {
			// Takes a copy on each pass, so each button's handler keeps its own index rather than
			// the loop's final value.
			int level = i;
			// Five level buttons go on a page: level i lands on page i / 5, so Level7 is on Page1.
			// The ?? makes each page only once, on its first level.
			m.Levels [i / 5] = m.Levels [i / 5] ?? Obj ("Page" + i / 5, pages, false);
			m.levelobj [i] = Btn (m.Levels [i / 5], "Level" + i, () => m.Levelbtn (level));
			// Each level button's only child is Lock, which is why GetChild (0) reaches it.
			Obj ("Lock", m.levelobj [i]);
		}
		Btn (pages, "PreviousPage", m.PreviousLevel);
		Btn (pages, "NextPage", m.NextLevel);
		Btn (pages, "Continue", m.Selectlevel);
		Btn (pages, "BackLevel", m.backlevel);

		GameObject loading = Obj ("Loading", canvas, false);
		GameObject exit = Obj ("ExitPrompt", canvas, false);
		Btn (exit, "Yes", m.yesexit);
		Btn (exit, "No", m.noexit);
		GameObject settings = Obj ("Settings", canvas, false);
		Btn (settings, "Accelerometer", m.controlsaccel);
		Btn (settings, "Steering", m.controlssteer);
		m.Soundbtn = Btn (settings, "Sound", m.Sound);
		m.Soundbtn.AddComponent<Image> ();
		Btn (settings, "BackSetting", m.backSetting);
		m.Panels = new[] { home, choice, pages, loading, exit, settings };
	}

	/// <summary>
	/// Scene 1, the level: the controller, the helicopter, twenty levels, the HUD and the town.
	/// </summary>
	void Level () {
		GameController g = Obj ("GameController").AddComponent<GameController> ();
		g.Cams = Obj ("CameraRig");
		g.Cameras = new[] { Obj ("PlayCam", null, false), Obj ("MapCam", null, false), Obj ("IntroCam", null, false) };
		GameObject heli = Obj ("Helicopter");
		heli.tag = "Ambulance";
		heli.AddComponent<Rigidbody> ();
		heli.AddComponent<Collider> ();
		heli.AddComponent<VehicleCollision> ();
		GameObject body = Obj ("Body", heli);
		for (int i = 0; i < 4; i++) {
			Obj ("Part" + i, body).AddComponent<MeshRenderer> ();
		}
		g.EmergencyLights = Obj ("EmergencyLights", heli, false);
		g.Helicopter = new[] { heli, body };
		g.ambulancemat = new[] { new Material { name = "White" }, new Material { name = "Yellow" } };
		g.Arrow = Obj ("Arrow", null, false);
		g.Helipos = new GameObject[20];
		g.Levels = new GameObject[20];
		g.LevelsTime = new int[20];
		g.Levelobjective = new string[20];
		for (int i = 0; i < 20; i++) {
			// Start positions have x = 10i + 5, so level 3 starts at (35, 2, -20).
			g.Helipos [i] = At ("Helipos" + i, 10 * i + 5, 2, -20);
		}
		for (int i = 0; i < 20; i++) {
			GameObject level = g.Levels [i] = Obj ("Level" + i, null, false);
			// Even levels get LevelManager1 and odd ones LevelManager2, each with a 3-second start
			// animation.
			if (i % 2 == 0) {
				level.AddComponent<LevelManager1> ().Startanimtime = 3;
			} else {
				level.AddComponent<LevelManager2> ().Startanimtime = 3;
			}
			// The children keep this order: Play (with the HeliTrigger on Pad), Finish and Tanks,
			// at indexes 0, 1 and 2.
			Obj ("Pad", Obj ("Play", level)).AddComponent<HeliTrigger> ();
			Obj ("Finish", level, false);
			Obj ("Tanks", level, false);
			g.LevelsTime [i] = 60;
			// Objectives number the levels from 1, so level 0 reads "pad 1".
			g.Levelobjective [i] = "Fly the patient to landing pad " + (i + 1);
		}

		GameObject canvas = Obj ("Canvas");
		GameObject hud = Obj ("Hud", canvas, false);
		g.Objectivetext = Txt (hud, "Objective");
		g.Timetext = Txt (hud, "Time");
		g.Playerhealth = Obj ("Health", hud).AddComponent<Slider> ();
		g.parkingslider = Obj ("ParkingBar", hud, false).AddComponent<Image> ();
		Btn (hud, "Lights", g.Emergencylightfun);
		GameObject pause = Obj ("PausePanel", canvas, false);
		Btn (pause, "Resume", g.Resume);
		Btn (pause, "Restart", g.Restart);
		Btn (pause, "MainMenu", g.MainMenu);
		GameObject complete = Obj ("CompletePanel", canvas, false);
		g.Scoretext = Txt (complete, "Score");
		g.TimeTakentext = Txt (complete, "TimeTaken");
		g.TotalScoretext = Txt (complete, "TotalScore");
		Btn (complete, "Next", g.Next);
		Btn (complete, "Restart", g.Restart);
		Btn (complete, "MainMenu", g.MainMenu);
		GameObject fail = Obj ("FailPanel", canvas, false);
		Btn (fail, "Restart", g.Restart);
		Btn (fail, "MainMenu", g.MainMenu);
		GameObject start = Obj ("StartPanel", canvas, false);
		Btn (start, "Start", g.StartGame);
		GameObject spare = Obj ("Spare", canvas, false);
		GameObject pauseButton = Obj ("PauseButton", canvas, false);
		Btn (pauseButton, "Pause", g.Pause);
		g.Panels = new[] { hud, pause, complete, fail, start, spare, pauseButton };
		g.Skipbutton = Btn (canvas, "Skip", g.Skip);
		GameObject controls = Obj ("Controls", canvas, false);
		// HeliControls sits on Controls and HeliControls1 on its Buttons child. The eight Steer
		// calls below give each control one of their methods for press and another for release.
		GameObject buttons = Obj ("Buttons", controls);
		HeliControls hc = controls.AddComponent<HeliControls> ();
		hc.HelicopterControls = buttons;
		HeliControls1 hc1 = buttons.AddComponent<HeliControls1> ();
		g.Controls = new[] { controls };
		Steer (buttons, "Up", hc.VerticalUp, hc.Verticalnull);
		Steer (buttons, "Down", hc.VerticalDown, hc.Verticalnull);
		Steer (buttons, "Right", hc.HorizontalRight, hc.Horizontalnull);
		Steer (buttons, "Left", hc.HorizontalLeft, hc.Horizontalnull);
		Steer (buttons, "TurnLeft", hc1.MouseXLeft, hc1.MouseXnull);
		Steer (buttons, "TurnRight", hc1.MouseXRight, hc1.MouseXnull);
		Steer (buttons, "Forward", hc1.MouseYUp, hc1.MouseYnull);
		Steer (buttons, "Backward", hc1.MouseYDown, hc1.MouseYnull);

		GameObject town = Obj ("Town");
		PoliceLight police = Obj ("PoliceCar", town).AddComponent<PoliceLight> ();
		police.intensity = 5;
		police.Lights = new[] { Obj ("LightL", police.gameObject), Obj ("LightR", police.gameObject) };
		foreach (GameObject light in police.Lights) {
			light.AddComponent<Light> ();
		}
		GameObject walker = Obj ("Walker", town);
		walker.AddComponent<Rigidbody> ();
		walker.AddComponent<SkinnedMeshMovements> ().waypoints = new[] {
			At ("WP0", 10, 0, 0, town).transform, At ("WP1", 0, 0, 10, town).transform, At ("WP2", -10, 2, -10, town).transform
		};
		GameObject stopZone = Obj ("StopZone", town);
		// The stop zone is tagged Player and the car Car. The car's Collider is on its CarBody
		// child, while its Rigidbody is on Car itself.
		stopZone.tag = "Player";
		stopZone.AddComponent<Trafficstoptri> ();
		stopZone.AddComponent<Collider> ();
		GameObject car = Obj ("Car", town);
		car.tag = "Car";
		car.AddComponent<Rigidbody> ();
		Obj ("CarBody", car).AddComponent<Collider> ();
		Obj ("Truck", town).AddComponent<Pettriggerontruck> ();
		GameObject city = Obj ("City", town);
		CombinedMeshModification mesh = city.AddComponent<CombinedMeshModification> ();
		for (int i = 0; i < 3; i++) {
			mesh.combined.Add (Obj ("House" + i, city));
		}
		RemoveMeshFromCombined remove = city.AddComponent<RemoveMeshFromCombined> ();
		remove.meshModifier = mesh;
		// Queues the second house's instance ID for removal from the combined list.
		remove.instanceID.Add (mesh.combined [1].GetInstanceID ());
		GameObject path = Obj ("Path", town);
		path.AddComponent<Gizmopathscript> ();
		for (int i = 0; i < 4; i++) {
			// Checkpoints sit at (5i, 0, i²): (0,0,0), (5,0,1), (10,0,4) and (15,0,9).
			At ("Checkpoint" + i, 5 * i, 0, i * i, path);
		}
	}
}
