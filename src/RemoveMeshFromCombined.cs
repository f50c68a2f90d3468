/*
 * At start, passes each listed instance ID, in list order, to meshModifier.RemoveFromCombined.
 */
using System.Collections.Generic;
using LunarCatsStudio.SuperCombiner;
using UnityEngine;

public class RemoveMeshFromCombined : MonoBehaviour {
    public CombinedMeshModification meshModifier;
    public List<int> instanceID = new List<int>();
    void Start () {
        foreach (int i in instanceID) {
            meshModifier.RemoveFromCombined(i);
        }
	}
}
