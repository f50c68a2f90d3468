using System.Collections.Generic;
using UnityEngine;
/*
Gizmopathscript checkpoint script.
This script draws lines between checkpoints.
*/
public class Gizmopathscript : MonoBehaviour {

	Transform pathRoot;
	public Color raycolor=Color.blue;
	public List<Transform> path_objs = new List<Transform>();

	void OnDrawGizmos(){
		Gizmos.color =raycolor;
		//get all the checkpoints from the child gameobject
		pathRoot = GetComponentInChildren<Transform>();

		//clear the old checkpoints
		path_objs.Clear();
		// Iterating a Transform visits only its direct children; the check against this.transform
		// skips the root itself.
		foreach(Transform path_obj in pathRoot){
			if(path_obj!=this.transform){
				path_objs.Add(path_obj);
			}
		}
		//draw the line between checkpoints
		for(int i=0;i<=path_objs.Count-1;i++){
			Vector3 position = path_objs[i].position;
			// The first checkpoint has no predecessor, so it gets neither a line nor a sphere.
			if(i>0){
				Vector3 previous = path_objs[i-1].position;
				Gizmos.DrawLine(previous,position);
				Gizmos.DrawWireSphere(position,0.3f);
			}
		}
	}
	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
