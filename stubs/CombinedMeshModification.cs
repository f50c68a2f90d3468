// Stand-in for the mesh combiner's CombinedMeshModification: the combined mesh is the list of objects
// it was made of (the scene fills it), and removing one takes that object out of the list.
using System.Collections.Generic;
using UnityEngine;

namespace LunarCatsStudio.SuperCombiner {
	public class CombinedMeshModification : MonoBehaviour {
		public List<GameObject> combined = new List<GameObject> ();

		public void RemoveFromCombined (int instanceID) {
			combined.RemoveAll (o => o.GetInstanceID () == instanceID);
		}
	}
}
