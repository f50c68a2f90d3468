/*
 * Runs the even-numbered levels that GameController hands to it. While timeon is false, Update
 * counts animtime up to Startanimtime with Cameras[2] on, then calls StartAnimcomp every frame
 * until StartGame sets timeon. StartGame enables the controls and follow camera and schedules the
 * level's third child to appear ten seconds later. Once HeliTrigger sets HeliReached, Update fills
 * the parking gauge; past 0.95 it freezes the helicopter, swaps the level's first two children and
 * calls Complete about 2.5 seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LevelManager1 : MonoBehaviour {

	public float animtime, Startanimtime;
	public int HeliPos;
	public bool HeliReached;
	/// <summary>
	/// Assigned in both Awake and Start; GameController and HeliTrigger reach this manager only
	/// through this static field.
	/// </summary>
	public static LevelManager1 inst ;

	void Start () {
		inst = this;
		HeliReached = false;
		GameController._instance.Cameras [2].SetActive (true);
	}
	void Awake () {
		inst = this;
		GameController._instance.Cameras [2].SetActive (true);
	}

	void Update () {
		if (HeliReached) {
			Helireachedfun ();
		}
		// This is the intro branch; once timeon becomes true, neither branch runs and only the
		// HeliReached check remains active.
		if (animtime < Startanimtime&&!GameController._instance.timeon) {
			if (!GameController._instance.Cameras [2].activeInHierarchy) {
				GameController._instance.Cameras [2].SetActive (true);
			}
			animtime += Time.deltaTime;
		} else if(animtime >= Startanimtime&&!GameController._instance.timeon){
			GameController._instance.StartAnimcomp ();
		}
	}

	public void StartGame(){
		GameController._instance.Controls [0].SetActive (true);
		GameController._instance.Cameras [2].SetActive (false);
		GameController._instance.Cameras [0].SetActive (true);
		GameController._instance.Arrow.SetActive (true);
		// Invoke runs on scaled time, so pausing with timeScale 0 also delays SpawnTanks.
		Invoke ("SpawnTanks", 10f);

	}

	void SpawnTanks(){
		// The level object needs at least three children; child 2 is shown here.
		GameController._instance.Levels [GameController._instance.Levelno].transform.GetChild (2).gameObject.SetActive (true);

	}

	void Helireachedfun(){
		GameController._instance.parkingslider.gameObject.SetActive (true);
		if (HeliReached) {
			// Adds 0.4 per second of frame time, so about 2.4 seconds of steady hover pass the
			// 0.95 mark.
			GameController._instance.parkingslider.fillAmount += Time.deltaTime*0.4f;
		}
		if (GameController._instance.parkingslider.fillAmount > 0.95f) {
			// Clearing HeliReached stops Update from calling this again, and nothing else calls it,
			// so the finish sequence runs only once.
			HeliReached = false;
			GameController._instance.Arrow.SetActive (false);
			GameController._instance.parkingslider.gameObject.SetActive (false);
			GameController._instance.Helicopter [0].GetComponent <Rigidbody> ().isKinematic= true;
			GameController._instance.Controls [0].SetActive (false);
			GameController._instance.Panels [6].SetActive (false);
			GameController._instance.Helicopter [0].transform.GetChild (0).gameObject.SetActive (false);
			GameController._instance.Cameras [0].SetActive (false);
			GameController._instance.Levels [GameController._instance.Levelno].transform.GetChild (1).gameObject.SetActive (true);
			GameController._instance.Levels [GameController._instance.Levelno].transform.GetChild (0).gameObject.SetActive (false);
			GameController._instance.Helicopter [0].GetComponent <Rigidbody> ().isKinematic= true;
			// Animplay hides child 1 after 2.5 seconds and then hands off to Complete through a
			// zero-delay Invoke.
			Invoke ("Animplay", 2.5f);
		}	
	}

	void Animplay(){
		GameController._instance.Levels [GameController._instance.Levelno].transform.GetChild (1).gameObject.SetActive (false);
		Invoke ("waitcomplete", 0f);
	}
	void waitcomplete(){
		GameController._instance.Complete ();
	}
}
