/*
 * Stores fixed float values under the PlayerPrefs keys Vertical, Horizontal, MouseX and MouseY,
 * using the same values as HeliControls but without its delayed activation or ray lookup. Each
 * "null" method writes 0. A stored value stays in PlayerPrefs until another call overwrites it.
 */
using UnityEngine;

public class HeliControls1 : MonoBehaviour {


	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {		
	}

	public void VerticalUp(){
		PlayerPrefs.SetFloat ("Vertical", 0.35f);
	}
	public void VerticalDown(){
		PlayerPrefs.SetFloat ("Vertical", -0.01f);
	}
	public void Verticalnull(){
		PlayerPrefs.SetFloat ("Vertical", 0f);
	}
	public void HorizontalRight(){
		PlayerPrefs.SetFloat ("Horizontal",0.2f);
	}
	public void HorizontalLeft(){
		PlayerPrefs.SetFloat ("Horizontal",-0.2f);
	}
	public void Horizontalnull(){
		PlayerPrefs.SetFloat ("Horizontal", 0f);
	}

	public void MouseXLeft(){
		PlayerPrefs.SetFloat ("MouseX", 0.05f);
	}
	public void MouseXRight(){
		PlayerPrefs.SetFloat ("MouseX", -0.05f);
	}
	public void MouseXnull(){
		PlayerPrefs.SetFloat ("MouseX", 0);
	}
	public void MouseYUp(){
		PlayerPrefs.SetFloat ("MouseY", 0.05f);
	}
	public void MouseYDown(){
		PlayerPrefs.SetFloat ("MouseY", -0.05f);
	}
	public void MouseYnull(){
		PlayerPrefs.SetFloat ("MouseY", 0);
	}

}
