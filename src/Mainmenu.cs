/*
 * Runs the main menu as a chain of panels. play moves from the home panel to vehicle selection,
 * vehicleselect moves to the level pages, and Levelbtn or Selectlevel moves to the panel shown
 * while scene 1 loads; the back handlers reverse each step. Progress is kept in PlayerPrefs keys
 * such as Score, Vehicle, Vehicleunlocked plus an index, Selectedlevel, Levelunlocked, Sound and
 * Controls. Vehicleindex and Levelindex are shared by the handlers, and status must run after
 * every change of Vehicleindex so the buy and select buttons match the vehicle on show. Most
 * handlers first play the click sound when the Sound preference is 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Mainmenu : MonoBehaviour {
	/// <summary>
	/// Index 0 is the home camera and index 1 the vehicle-view camera; play and backlevel enable 1,
	/// and backvehicle re-enables 0.
	/// </summary>
	public GameObject[] Cams;
	public GameObject Playbtn;
	public GameObject Playbtnpos;
	public GameObject Titlepos;
	public GameObject Title;
	/// <summary>
	/// Panels used by index: 0 home, 1 vehicle selection, 2 level selection, 3 shown while scene 1
	/// loads, 4 exit confirmation, 5 settings.
	/// </summary>
	public GameObject[] Panels;
	public GameObject[] Vehicle;
	/// <summary>
	/// Prices line up with Vehicle by index, so both arrays need the same length.
	/// </summary>
	public int[] vehicleprice;
	/// <summary>
	/// Pages of level buttons, one active at a time and chosen by Levelindex; levelobj holds the
	/// individual buttons in level order.
	/// </summary>
	public GameObject[] Levels;
	public GameObject[] levelobj;
	public GameObject Soundbtn;
	public GameObject Musicobj;
	public AudioSource Soundobj;
	/// <summary>
	/// Element 0 is shown for an owned vehicle, and element 1 with the price for one still for
	/// sale.
	/// </summary>
	public GameObject[] Buybtn;
	/// <summary>
	/// Element 0 is the sound-on sprite and element 1 the sound-off sprite.
	/// </summary>
	public Sprite[] onoff;
	public Text ScoreText;
	public Text vehiclepricetxt;
	int Vehicleindex;
	int Levelindex;
	public GameObject Errortext;
	public string AccountName;
	public string PackageName;
		// Use this for initialization
		void Start () {
		   Time.timeScale=1;
		 ScoreText.text = ""+PlayerPrefs.GetInt ("Score", 0);
		// Vehicleindex has not been read from PlayerPrefs yet and still holds its default 0, so
		// this marks the first vehicle as owned on every start.
		PlayerPrefs.SetInt ("Vehicleunlocked"+Vehicleindex, 1);
		// Five levels per page: a saved level of 7 opens page 1, one of 17 page 3. Values above 19
		// leave the page at 0.
		if(PlayerPrefs.GetInt ("Selectedlevel", 0)<=4){
			Levelindex=0;
		}
		else if(PlayerPrefs.GetInt ("Selectedlevel", 0)>4 && PlayerPrefs.GetInt ("Selectedlevel", 0)<=9){
			Levelindex=1;
		}
		else if((PlayerPrefs.GetInt ("Selectedlevel", 0)>9 && PlayerPrefs.GetInt ("Selectedlevel", 0)<=14)){
			Levelindex=2;

		}
		else if((PlayerPrefs.GetInt ("Selectedlevel", 0)>14 && PlayerPrefs.GetInt ("Selectedlevel", 0)<=19)){
			Levelindex=3;

		}
	     // Button i is usable when Levelunlocked is at least i: with Levelunlocked at 2, buttons 0
	     // to 2 are enabled with child 0 hidden, and the rest are disabled with child 0 shown.
	     for(int i=0;i<=levelobj.Length-1;i++){
		if(PlayerPrefs.GetInt ("Levelunlocked", 0)>=i){
				levelobj[i].GetComponent<Button>().enabled=true;
				levelobj[i].transform.GetChild(0).gameObject.SetActive(false);
			}
		  else if(PlayerPrefs.GetInt ("Levelunlocked", 0)<i){
				levelobj[i].GetComponent<Button>().enabled=false;
				levelobj[i].transform.GetChild(0).gameObject.SetActive(true);
			}
		}
		//home animation at start of game iTween 
		iTween.MoveTo(Title, iTween.Hash("x", Titlepos.transform.position.x, "y", Titlepos.transform.position.y, "easeType", "spring", "time", 1.5f, "Delay", 0.25f));
		iTween.MoveTo(Playbtn, iTween.Hash("x", Playbtnpos.transform.position.x, "y", Playbtnpos.transform.position.y, "easeType", "spring", "time", 1.5f, "Delay", 0.25f));
		// Pulses the Play button by adding 0.1 to its scale and back again in an endless
		// 0.8-second ping-pong.
		iTween.ScaleAdd (Playbtn, iTween.Hash("x",0.1f,"y",0.1,"z",0.1,"easeType",iTween.EaseType.easeInQuad,"loopType",iTween.LoopType.pingPong, "time",0.8,"Delay",0));
		Vehicleindex = PlayerPrefs.GetInt ("Vehicle", 0);
		print(Vehicleindex);
		// Sound defaults to 1, meaning on; the listener on the object named Camera is switched
		// with it, so turning sound off silences everything heard through that listener.
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundbtn.GetComponent<Image> ().sprite = onoff [0];
			GameObject.Find ("Camera").GetComponent<AudioListener> ().enabled = true;
		} else if (PlayerPrefs.GetInt ("Sound", 1) == 0) {

			Soundbtn.GetComponent<Image> ().sprite = onoff [1];
			GameObject.Find ("Camera").GetComponent<AudioListener> ().enabled = false;
		}
		}
		void Awake(){
		}
		// Update is called once per frame
		void Update () {
		// Polled every frame: a value of 1 adds 300 to Score, 2 adds nothing, and both reset the
		// flag to 0 so the reward is granted once. Within this class only Start and buyvhicle
		// rewrite ScoreText, so the label does not show the bonus at once.
		if (PlayerPrefs.GetInt ("rewardvdo", 0) == 1) {
			PlayerPrefs.SetInt ("rewardvdo", 0);
			PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score", 0) + 300);
		} else if (PlayerPrefs.GetInt ("rewardvdo", 0) == 2) {
			PlayerPrefs.SetInt ("rewardvdo", 0);
		}
		// Escape opens the exit confirmation, or closes it if it is already showing.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (!Panels [4].activeInHierarchy) {
				Exitconfirmation ();
			} else {
				noexit ();
			}
		}
		}
		/// <summary>
		/// Shows the vehicle loaded in Start or last browsed, swaps to the vehicle panel and
		/// camera, then refreshes the buy buttons for it.
		/// </summary>
		public void play(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Vehicle [Vehicleindex].SetActive (true);
		Panels [0].SetActive (false);
		Panels [1].SetActive (true);
		Cams [0].SetActive (false);
		Cams [1].SetActive (true);
		status ();
		}
		/// <summary>
		/// Saves the browsed vehicle as the choice, opens the level page computed in Start or last
		/// paged to, and requests an interstitial ad through AdsTest.
		/// </summary>
		public void vehicleselect(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		PlayerPrefs.SetInt ("Vehicle", Vehicleindex);
		Panels [1].SetActive (false);
		Panels [2].SetActive (true);
		Levels [Levelindex].SetActive (true);
		AdsTest._ShowAdmobIntertitial ();
	}
	/// <summary>
	/// Hides the current model before changing the index; past the last vehicle it wraps to 0, so
	/// with four vehicles index 3 goes to 0.
	/// </summary>
	public void NextVehicle(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Vehicle [Vehicleindex].SetActive (false);
		if (Vehicleindex <Vehicle.Length- 1) {
			Vehicleindex++;
			
		} else if (Vehicleindex ==Vehicle.Length-1) {
			Vehicleindex=0;
		}
		Vehicle [Vehicleindex].SetActive (true);
		status ();
	}
	/// <summary>
	/// Mirror of NextVehicle: from index 0 it wraps to the last vehicle.
	/// </summary>
	public void PreviousVehicle(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Vehicle [Vehicleindex].SetActive (false);
		if (Vehicleindex > 0) {
			Vehicleindex--;

		} else if (Vehicleindex == 0) {
			Vehicleindex=Vehicle.Length-1;
		}
		Vehicle [Vehicleindex].SetActive (true);
		status ();
	}
	/// <summary>
	/// Example: with Score 500 and a price of 300, Score drops to 200 and the vehicle is marked
	/// owned; with Score 200 nothing is spent and the error text shows for two seconds.
	/// </summary>
	public void buyvhicle(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		if (PlayerPrefs.GetInt ("Score", 0) >= vehicleprice [Vehicleindex]) {
			PlayerPrefs.SetInt ("Score",PlayerPrefs.GetInt("Score")- vehicleprice [Vehicleindex]);
			PlayerPrefs.SetInt ("Vehicleunlocked"+Vehicleindex, 1);
			status();
		} else {
			Errortext.SetActive (true);
			Invoke ("errordelay", 2);

		}
		// Runs on both branches, so the label matches the stored Score after every purchase
		// attempt.
		ScoreText.text = ""+PlayerPrefs.GetInt ("Score", 0);
	}
	/// <summary>
	/// Called by name through Invoke, so renaming it stops the error text from hiding itself.
	/// </summary>
	void errordelay(){
		Errortext.SetActive (false);
	}
	public void charactererrorclose(){
		Errortext.SetActive (false);
	}
	/// <summary>
	/// Ownership is read from the key Vehicleunlocked followed by the index, e.g. Vehicleunlocked2;
	/// a missing key counts as not owned.
	/// </summary>
	void status(){
		if(PlayerPrefs.GetInt ("Vehicleunlocked"+Vehicleindex, 0)==1){
			Buybtn [0].SetActive (true);
			Buybtn [1].SetActive (false);
			
		}
		else{
			Buybtn [0].SetActive (false);
			Buybtn [1].SetActive (true);
			vehiclepricetxt.text=""+vehicleprice[Vehicleindex]+"";
		}
	}
	/// <summary>
	/// Returns from vehicle selection to the home panel and camera.
	/// </summary>
	public void backvehicle(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Panels [0].SetActive (true);
		Panels [1].SetActive (false);
		Cams [1].SetActive (false);
		Cams [0].SetActive (true);
	}
	/// <summary>
	/// val is stored as Selectedlevel, which the next Start uses to pick the level page; the scene
	/// at build index 1 is then loaded.
	/// </summary>
	public void Levelbtn(int val){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		PlayerPrefs.SetInt ("Selectedlevel", val);
		Panels [2].SetActive (false);
		Panels [3].SetActive (true);
		Application.LoadLevel (1);

	}
	/// <summary>
	/// Same as Levelbtn but keeps whatever Selectedlevel is already stored.
	/// </summary>
	public void Selectlevel(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Panels [2].SetActive (false);
		Panels [3].SetActive (true);
		Application.LoadLevel (1);


	}
	/// <summary>
	/// Pages forward through Levels, hiding the old page first; from the last page it wraps to page
	/// 0.
	/// </summary>
	public void NextLevel(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		if (Levelindex < Levels.Length- 1) {
			Levels[Levelindex].SetActive(false);
			Levelindex++;
			Levels[Levelindex].SetActive(true);
		} else if (Levelindex ==Levels.Length-1) {
			Levels[Levelindex].SetActive(false);
			Levelindex=0;
			Levels[Levelindex].SetActive(true);
		}
	}
	/// <summary>
	/// Pages backward; from page 0 it wraps to the last page.
	/// </summary>
	public void PreviousLevel(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		if (Levelindex > 0) {
			Levels[Levelindex].SetActive(false);
			Levelindex--;
			Levels[Levelindex].SetActive(true);
		} else if (Levelindex == 0) {
			Levels[Levelindex].SetActive(false);
			Levelindex=Levels.Length-1;
			Levels[Levelindex].SetActive(true);
		}
	}
	/// <summary>
	/// Returns from the level pages to vehicle selection and its camera.
	/// </summary>
	public void backlevel(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Panels [1].SetActive (true);
		Panels [2].SetActive (false);
		Cams [0].SetActive (false);
		Cams [1].SetActive (true);
	}

	public void Setting(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Panels [5].SetActive (true);
	}
	public void backSetting(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Panels [5].SetActive (false);
	}
	/// <summary>
	/// Stores Controls as 1 and closes settings after one second through Invoke, which looks up
	/// backSetting by name.
	/// </summary>
	public void controlsaccel(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
        PlayerPrefs.SetInt("Controls", 1);
		Invoke ("backSetting", 1);
	}
	/// <summary>
	/// Stores Controls as 0, then closes settings after one second like controlsaccel.
	/// </summary>
	public void controlssteer(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
        PlayerPrefs.SetInt("Controls", 0);
		Invoke ("backSetting", 1);
	}

	/// <summary>
	/// Opens the Google Play developer page for AccountName.
	/// </summary>
	public void More(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=" + AccountName);
	}
	/// <summary>
	/// Opens the Google Play listing for PackageName.
	/// </summary>
	public void Rateus(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + PackageName);
		
	}
	/// <summary>
	/// Only requests the rewarded video; the 300-point payout happens in Update once rewardvdo
	/// reads 1.
	/// </summary>
	public void Watchvideo(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		AdsTest._ShowRewardedVideo ();
	}
	/// <summary>
	/// Shows the leaderboard of whichever Social platform is active.
	/// </summary>
	public void Leaderboard(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Social.ShowLeaderboardUI ();
	}

	/// <summary>
	/// The click plays before the toggle, so it sounds when turning sound off but not when turning
	/// it on. Sound and Music are switched together, along with the music object, button sprite and
	/// listener, and settings close after one second.
	/// </summary>
	public void Sound(){

		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			PlayerPrefs.SetInt ("Sound", 0);
			PlayerPrefs.SetInt ("Music", 0);
			Musicobj.SetActive(false);
			Soundbtn.GetComponent<Image> ().sprite = onoff [1];
			GameObject.Find ("Camera").GetComponent<AudioListener>().enabled=false;
		} else if (PlayerPrefs.GetInt ("Sound", 1) == 0) {

			PlayerPrefs.SetInt ("Sound", 1);
			PlayerPrefs.SetInt ("Music", 1);
			Musicobj.SetActive(true);
			Soundbtn.GetComponent<Image> ().sprite = onoff [0];
			GameObject.Find ("Camera").GetComponent<AudioListener>().enabled=true;
		}
		Invoke ("backSetting", 1);
	}
	public void Exitconfirmation(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Panels [4].SetActive (true);
	}
	/// <summary>
	/// Application.Quit has no effect in the Unity editor.
	/// </summary>
	public void yesexit(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Application.Quit ();
	}
	public void noexit(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			Soundobj.Play();
		}
		Panels [4].SetActive (false);
	}
}
