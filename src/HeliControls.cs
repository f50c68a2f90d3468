/*
 * Turns UI button events into fixed float values stored under the PlayerPrefs keys Vertical,
 * Horizontal, MouseX and MouseY. Each "null" method writes 0 to clear its key when a button is
 * released. The controls object is hidden on start and shown two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeliControls : MonoBehaviour {


	public GameObject HelicopterControls;
	// Use this for initialization
	void Start () {
		HelicopterControls.SetActive (false);
		// Waittime is looked up by name and runs after two seconds of scaled time.
		Invoke("Waittime",2);
	}
	
	// Update is called once per frame
	void Update () {		
	}

	void Waittime(){
		HelicopterControls.SetActive (true);
	}

	/// <summary>
	/// Casts a 2D ray from the mouse position and maps a hit object named Forward, Backward, Right
	/// or Left to the matching MouseY or MouseX setter; any other name only gets logged.
	/// </summary>
	void CastRay()
	{
		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit2D raycastHit = Physics2D.Raycast(ray.origin, ray.direction,Mathf.Infinity);
		Debug.DrawRay(ray.origin, ray.direction*50, Color.red);
		if(raycastHit.collider!=null){
			Debug.Log(raycastHit.collider .gameObject.name);  
			if(raycastHit.collider .gameObject.name == "Forward") { 
				MouseYUp();
			}
			else if(raycastHit.collider .gameObject.name == "Backward") {
				MouseYDown();
			}
			else if(raycastHit.collider .gameObject.name == "Right") {
				MouseXRight();
			} 
			else if(raycastHit.collider .gameObject.name == "Left") {
				MouseXLeft();
			}
		}
	}

	void Die(){
		Destroy (gameObject);
	}

	public void VerticalUp(){
		// Up and down are not symmetric: rising stores 0.35 but descending stores only -0.01.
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
		// The left button stores a positive MouseX value and the right button a negative one.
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
