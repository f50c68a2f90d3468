/*
 * Shows health as 3 minus colval on the GameController slider. Each collision adds one hit, so
 * from 0 the slider reads 2, 1, 0 and the third hit sets Failbool; collisions within one second of
 * a counted hit are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class VehicleCollision : MonoBehaviour {
	public int colval;
	int left;
	bool timeon;
	// Use this for initialization
	void Start () {
		left=3-colval;
		GameController._instance.Playerhealth.value = left;

	}
	
	void OnCollisionEnter(Collision collision){
		if(!timeon){
		timeon=true;
		 colval++;
		left=3-colval;
		 GameController._instance.Playerhealth.value = left;
		if(colval==3){
				GameController._instance.Failbool=true;
			}
			Invoke("timeoff",1);
		}
	}
	void timeoff(){
		timeon=false;
	}
}
