using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

//Used for testing different performance settings concerning batching
public class StaticBatcher : MonoBehaviour {

    // Use this for initialization
    public List<GameObject> batchParents;
	/// <summary>
	/// Combine makes the children of each parent static, so they must not move afterwards.
	/// </summary>
	void Start () {
        Camera.main.GetComponent<Camera>().opaqueSortMode = OpaqueSortMode.NoDistanceSort;
        for (int i = 0; i < batchParents.Count; i++) {
            StaticBatchingUtility.Combine(batchParents[i]); //Combines object meshes for increased performance
        }


    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
