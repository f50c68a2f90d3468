/*
 * Flashes two lights alternately at intensity, or one light between 0 and 1; other light counts
 * are left untouched.
 */
using UnityEngine;

public class PoliceLight : MonoBehaviour {
	public GameObject[] Lights;
	public int intensity;
	float time;
	int value;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// time is reset to 0 after each toggle, so here it equals one frame's deltaTime and the
		// lights switch on every frame shorter than a second.
		time+=time+Time.deltaTime;
		if(time<1){
			if(Lights.Length==2){
				if(value==0){
				Lights[0].GetComponent<Light>().intensity=0;
				Lights[1].GetComponent<Light>().intensity=intensity;
				value=1;
			}else if(value==1){
				Lights[0].GetComponent<Light>().intensity=intensity;
				Lights[1].GetComponent<Light>().intensity=0;
				value=0;
			}
			
		}
			if(Lights.Length==1){
				if(value==0){
					Lights[0].GetComponent<Light>().intensity=0;
				value=1;
			}else if(value==1){
					Lights[0].GetComponent<Light>().intensity=1;
				value=0;
			}
			
		}
			time=0;
			}
	}
}
