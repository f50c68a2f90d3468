/*
 * Runs one play session in the scene. On start it reads the chosen vehicle and level from
 * PlayerPrefs, activates that level's object and places Helicopter[0] at the matching Helipos
 * pose. After that, each frame it moves the camera rig onto the selected helicopter and counts
 * down the level's time. UI buttons call StartGame, Pause, Resume, Restart, Next and MainMenu,
 * while LevelManager1 and LevelManager2 call StartAnimcomp and Complete through the static
 * _instance. Complete and Fail freeze time with Time.timeScale = 0, and the scene-loading methods
 * set it back to 1, so Panels, Cameras and Controls must keep their inspector order because they
 * are addressed by fixed index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class GameController : MonoBehaviour {

	public GameObject[] Panels, Controls,
						Levels, 
						Helicopter;
	public Material[] ambulancemat;
	public GameObject[] Helipos;
	public GameObject Cams;
	public GameObject[] Cameras;
	public GameObject Arrow;
	public int[] LevelsTime;
	public int HeliSelected;
	public bool Failbool;
	public Image parkingslider;
	public Slider Playerhealth;
	public GameObject Skipbutton, EmergencyLights;

	public string[] Levelobjective;
	public int Levelno;
	public float Gametime;
	public Text Objectivetext,
				Timetext,
				Scoretext,
				TimeTakentext,
				TotalScoretext;

	public AudioSource SourceAudio;
	public bool timeon;
	/// <summary>
	/// Assigned in Start; the level managers and HeliTrigger reach this controller only through
	/// this static field.
	/// </summary>
	public static GameController _instance;

	void Start () {
		// Time.timeScale is static and survives scene loads, so it is reset here in case a frozen
		// value carries over.
		Time.timeScale = 1;
		_instance = this;
		Failbool = false;
		 // HeliSelected indexes both ambulancemat and Helicopter, so both arrays need an entry for
		 // every saved vehicle value; the default is 0.
		 HeliSelected = PlayerPrefs.GetInt ("Vehicle", 0);

		Levelno = PlayerPrefs.GetInt ("Selectedlevel");
		Levels [Levelno].SetActive (true);
		Helicopter [0].SetActive (true);
		// Children 0 to 3 of Helicopter[1] each need a MeshRenderer, because all four receive the
		// selected material.
		for (int i = 0; i <= 3; i++) {
			Helicopter [1].transform.GetChild (i).gameObject.GetComponent <MeshRenderer> ().material= ambulancemat[HeliSelected] ;
		}
		// The countdown starts from the level's whole-second allowance, e.g. LevelsTime[3] = 120
		// gives 120 seconds.
		Gametime = LevelsTime [Levelno];
		parkingslider.fillAmount = 0;

		Helicopter[0].transform.position =Helipos [Levelno].transform.position;
		Helicopter[0].transform.rotation =Helipos [Levelno].transform.rotation;
		Objectivetext.text = Levelobjective [Levelno];
		Invoke ("setrope", 1f);
	}
	
	void Update () {
		// The camera rig copies both position and rotation of Helicopter[HeliSelected] every
		// frame, so it follows the selected helicopter exactly.
		Cams.transform.position = Helicopter [HeliSelected].transform.position;
		Cams.transform.rotation = Helicopter [HeliSelected].transform.rotation;
		// timeon stays false until StartGame, so the intro does not use up the level's time.
		if (timeon) {
			Gametime -= Time.deltaTime;
			// The cast truncates toward zero, so 12.7 seconds displays as "12".
			Timetext.text = "" + (int)Gametime;
		}
		// This check does not test timeon; Gametime only drops while timeon is set, so it trips
		// only after the countdown has run out.
		if (Gametime <= 0)
		{
			Fail();
		}

		if (Failbool) {
			Invoke ("Fail", 1);
		}

	}


	/// <summary>
	/// Called by the level managers when their intro timer ends and by Skip; it shows Panels[4] and
	/// turns off intro cameras 2 and 0.
	/// </summary>
	public void StartAnimcomp(){
		Panels [4].SetActive (true);
		Skipbutton.SetActive (false);
		Cameras [2].SetActive (false);
		Cameras [0].SetActive (false);
	}

	public void Emergencylightfun(){
		if (EmergencyLights.activeInHierarchy) {
			EmergencyLights.SetActive (false);
		} else if (!EmergencyLights.activeInHierarchy) {
			EmergencyLights.SetActive (true);
		}
	}

	/// <summary>
	/// Even levels 0 to 18 start LevelManager1 and odd levels 1 to 19 start LevelManager2; any
	/// other number starts no manager but still runs the UI steps below.
	/// </summary>
	public void StartGame(){
		if (Levelno == 0) {
			LevelManager1.inst.StartGame ();
		} else if (Levelno == 1) {
			LevelManager2.inst.StartGame ();
		}else if (Levelno == 2) {
			LevelManager1.inst.StartGame ();
		}else if (Levelno == 3) {
			LevelManager2.inst.StartGame ();
		}else if (Levelno == 4) {
			LevelManager1.inst.StartGame ();
		}else if (Levelno == 5) {
			LevelManager2.inst.StartGame ();
		}else if (Levelno == 6) {
			LevelManager1.inst.StartGame ();
		}else if (Levelno == 7) {
			LevelManager2.inst.StartGame ();
		}else if (Levelno == 8) {
			LevelManager1.inst.StartGame ();
		}else if (Levelno == 9) {
			LevelManager2.inst.StartGame ();
		}else if (Levelno == 10) {
			LevelManager1.inst.StartGame ();
		}else if (Levelno == 11) {
			LevelManager2.inst.StartGame ();
		}else if (Levelno == 12) {
			LevelManager1.inst.StartGame ();
		}else if (Levelno == 13) {
			LevelManager2.inst.StartGame ();
		}else if (Levelno == 14) {
			LevelManager1.inst.StartGame ();
		}else if (Levelno == 15) {
			LevelManager2.inst.StartGame ();
		}else if (Levelno == 16) {
			LevelManager1.inst.StartGame ();
		}else if (Levelno == 17) {
			LevelManager2.inst.StartGame ();
		}
		else if (Levelno == 18) {
			LevelManager1.inst.StartGame ();
		}
		else if (Levelno == 19) {
			LevelManager2.inst.StartGame ();
		}
		Panels [4].SetActive (false);
		Panels [0].SetActive (true);
		Panels[6].SetActive(true);
		Helicopter [HeliSelected].transform.GetChild (0).gameObject.SetActive (true);
		// Setting timeon also ends the level managers' intro branch, which runs only while timeon
		// is false.
		timeon = true;
	}

	public void Skip(){
		StartAnimcomp ();
	}

	public void Pause(){
		Time.timeScale = 0;
		Controls [0].SetActive (false);
		Panels [0].SetActive (false);
		Panels [1].SetActive (true);
		Panels[6].SetActive(false);
	}

	public void Resume(){
		Time.timeScale = 1;
		Controls [0].SetActive (true);
		Panels [1].SetActive (false);
		Panels [0].SetActive (true);
		Panels[6].SetActive(true);
	}


	/// <summary>
	/// Every level object is destroyed before build index 1 is reloaded.
	/// </summary>
	public void Restart(){
		for (int i = 0; i <= Levels.Length-1; i++) {
			Destroy (Levels [i]);
		}
		Time.timeScale = 1;
		Application.LoadLevel (1);
	}

	public void MainMenu(){
		Time.timeScale = 1;
		for (int i = 0; i <= Levels.Length-1; i++) {
			Destroy (Levels [i]);
		}
		Application.LoadLevel (0);
	}
	public void Next(){
		for (int i = 0; i <= Levels.Length-1; i++) {
			Destroy (Levels [i]);
		}
		Time.timeScale = 1;
		// The saved level only advances while it is below Levels.Length - 1; with 20 levels, level
		// 19 stays 19 and reloads.
		if (PlayerPrefs.GetInt ("Selectedlevel", 0) < Levels.Length - 1) {
			PlayerPrefs.SetInt ("Selectedlevel", PlayerPrefs.GetInt ("Selectedlevel", 0) + 1);
		} 
		Application.LoadLevel (1);
	}

	public void Complete(){
		Time.timeScale = 0;
		Controls [0].SetActive (false);
		Panels [6].SetActive (false);
		// The score is 250 times the one-based level number, so level index 3 earns 1000, which is
		// added to the saved total.
		int score = (Levelno + 1)*250;
		PlayerPrefs.SetInt ("Score",PlayerPrefs.GetInt("Score")+ score);

		Scoretext.text = "" + score;
		// Time taken is the allowance minus the whole seconds left, e.g. 120 - (int)47.6 = 73.
		TimeTakentext.text ="" + (LevelsTime [Levelno] - (int)Gametime);
		TotalScoretext.text = "" + PlayerPrefs.GetInt ("Score", 0);
		Panels [0].SetActive (false);
		Panels [2].SetActive (true);
		// The unlock count rises only when the finished level equals the highest unlocked one, so
		// replaying an earlier level unlocks nothing.
		if (PlayerPrefs.GetInt ("Selectedlevel", 0) == PlayerPrefs.GetInt ("Levelunlocked")) {
			PlayerPrefs.SetInt ("Levelunlocked", PlayerPrefs.GetInt ("Levelunlocked") + 1);
		}
		AdsTest._ShowAdmobIntertitial();
	}

	public void Fail(){
		Panels [6].SetActive (false);
		Controls [0].SetActive (false);
		Time.timeScale = 0;
		Panels [0].SetActive (false);
		Panels [3].SetActive (true);
		AdsTest._ShowAdmobIntertitial();
	}
}
