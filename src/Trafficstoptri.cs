/*
 * While this object is tagged Player, a Car whose collider enters its trigger is frozen by making
 * the collider's parent Rigidbody kinematic, and released when that collider leaves; every
 * entering collider needs a parent.
 */
using UnityEngine;

public class Trafficstoptri : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col){

		if (col.gameObject.transform.parent.gameObject.tag == "Car" && gameObject.tag=="Player") {
			col.gameObject.transform.parent.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		}
	}
	void OnTriggerExit(Collider col){
		
		if (col.gameObject.transform.parent.gameObject.tag == "Car" && gameObject.tag=="Player") {
			col.gameObject.transform.parent.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		}
	}
}
