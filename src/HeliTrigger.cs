/*
 * Watches for an object tagged Ambulance entering or leaving this trigger and relays that to the
 * level manager for the current level. LevelManager1 handles even level numbers and LevelManager2
 * handles odd ones. Entering sets that manager's HeliReached so it starts filling the parking
 * gauge. Leaving clears the flag and also hides and empties the gauge on GameController, and level
 * numbers outside 0 to 19 change neither manager.
 */
using UnityEngine;
public class HeliTrigger : MonoBehaviour {

	/// <summary>
	/// Unity calls this only when this collider is a trigger and at least one of the two objects
	/// has a Rigidbody.
	/// </summary>
	void OnTriggerEnter(Collider col){

		if (col.gameObject.transform.tag == "Ambulance") {
			// Every level 0 to 19 is listed, even ones for LevelManager1 and odd ones for
			// LevelManager2.
			if (GameController._instance.Levelno == 0 ||
				GameController._instance.Levelno == 2 ||
				GameController._instance.Levelno == 4 ||
				GameController._instance.Levelno == 6 ||
				GameController._instance.Levelno == 8 ||
				GameController._instance.Levelno == 10 ||
				GameController._instance.Levelno == 12 ||
				GameController._instance.Levelno == 14 ||
				GameController._instance.Levelno == 16 ||
				GameController._instance.Levelno == 18 ) {
				LevelManager1.inst.HeliReached = true;
				print ("enter");
			} else if (GameController._instance.Levelno == 1 ||
				GameController._instance.Levelno == 3 ||
				GameController._instance.Levelno == 5 ||
				GameController._instance.Levelno == 7 ||
				GameController._instance.Levelno == 9 ||
				GameController._instance.Levelno == 11 ||
				GameController._instance.Levelno == 13 ||
				GameController._instance.Levelno == 15 ||
				GameController._instance.Levelno == 17 ||
				GameController._instance.Levelno == 19  ) {
				LevelManager2.inst.HeliReached = true;
			}
		}
	}

	void OnTriggerExit(Collider col){
		if (col.gameObject.transform.tag == "Ambulance") {			
			// Emptying the gauge on exit means the hover must be unbroken; leaving at 0.8 and
			// coming back starts again from 0.
			GameController._instance.parkingslider.gameObject.SetActive (false);
			GameController._instance.parkingslider.fillAmount = 0;
			if (GameController._instance.Levelno == 0 ||
				GameController._instance.Levelno == 2 ||
				GameController._instance.Levelno == 4 ||
				GameController._instance.Levelno == 6 ||
				GameController._instance.Levelno == 8 ||
				GameController._instance.Levelno == 10 ||
				GameController._instance.Levelno == 12 ||
				GameController._instance.Levelno == 14 ||
				GameController._instance.Levelno == 16 ||
				GameController._instance.Levelno == 18 ) {
				LevelManager1.inst.HeliReached = false;
				print ("enter");
			} else if (GameController._instance.Levelno == 1 ||
				GameController._instance.Levelno == 3 ||
				GameController._instance.Levelno == 5 ||
				GameController._instance.Levelno == 7 ||
				GameController._instance.Levelno == 9 ||
				GameController._instance.Levelno == 11 ||
				GameController._instance.Levelno == 13 ||
				GameController._instance.Levelno == 15 ||
				GameController._instance.Levelno == 17 ||
				GameController._instance.Levelno == 19 ) {
				LevelManager2.inst.HeliReached = false;
			}
		}
	}

}
