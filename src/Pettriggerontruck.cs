/*
 * Logs "enter" whenever any collider enters this object's trigger.
 */
using UnityEngine;

public class Pettriggerontruck : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		print ("enter");
	}
}
