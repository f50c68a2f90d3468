/*
 * Runs the odd-numbered levels that GameController hands to it, using the same intro timer,
 * parking gauge and finish threshold as LevelManager1. Start holds Helicopter[0] still by making
 * its Rigidbody kinematic and shows the level's third child right away. StartGame later releases
 * the physics body instead of scheduling a delayed spawn. After the gauge passes 0.95, Complete
 * follows about 3.5 seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LevelManager2 : MonoBehaviour {

	public float animtime, Startanimtime;
	public int HeliPos;
	public bool HeliReached;
	public static LevelManager2 inst ;

	void Start () {
		inst = this;
		HeliReached = false;
		GameController._instance.Cameras [2].SetActive (true);
		// Copies the pose of Helipos[HeliPos] onto Helipos[0]; with HeliPos set to 0 this changes
		// nothing.
		GameController._instance.Helipos [0].transform.position =GameController._instance.Helipos [HeliPos].transform.position;
		GameController._instance.Helipos [0].transform.rotation =GameController._instance.Helipos [HeliPos].transform.rotation;
		// The helicopter stays kinematic through the intro until StartGame sets isKinematic back
		// to false.
		GameController._instance.Helicopter [0].GetComponent <Rigidbody> ().isKinematic = true;
		// A zero-delay Invoke queues SpawnTanks, so the level's child 2 appears without waiting
		// for StartGame.
		Invoke ("SpawnTanks", 0);
	}

	void SpawnTanks(){
		GameController._instance.Levels [GameController._instance.Levelno].transform.GetChild (2).gameObject.SetActive (true);
	}

	void Awake () {
		inst = this;
	}

	void Update () {
		if (HeliReached) {
			Helireachedfun ();
		}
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
		GameController._instance.Helicopter [0].GetComponent <Rigidbody> ().isKinematic= false;

	}

	void Helireachedfun(){
		GameController._instance.parkingslider.gameObject.SetActive (true);
		if (HeliReached) {
			// The fill rate matches LevelManager1: 0.4 per second, so about 2.4 seconds of steady
			// hover pass 0.95.
			GameController._instance.parkingslider.fillAmount += Time.deltaTime*0.4f;
		}
		if (GameController._instance.parkingslider.fillAmount > 0.95f) {
			// Clearing HeliReached stops Update from calling this method again, so the finish
			// steps and the delayed Complete run once.
			HeliReached = false;
			GameController._instance.Arrow.SetActive (false);
			GameController._instance.parkingslider.gameObject.SetActive (false);
			GameController._instance.Helicopter [0].GetComponent <Rigidbody> ().isKinematic= true;
			GameController._instance.Controls [0].SetActive (false);
			GameController._instance.Helicopter [0].transform.GetChild (0).gameObject.SetActive (false);
			GameController._instance.Panels [6].SetActive (false);
			GameController._instance.Cameras [0].SetActive (false);
			GameController._instance.Levels [GameController._instance.Levelno].transform.GetChild (0).gameObject.SetActive (false);
			GameController._instance.Levels [GameController._instance.Levelno].transform.GetChild (1).gameObject.SetActive (true);
			GameController._instance.Panels [6].SetActive (false);
			Invoke ("waitcomplete", 3.5f);
		}	
	}

	void waitcomplete(){
		GameController._instance.Complete ();
	}
}
