/*
 * At Start, enables the lightmap array through the first entry, then the lightmap set for every
 * entry.
 */
using UnityEngine;

public class loadLightmap : MonoBehaviour {

	public GameObject[] lightmapables;
	
	void Start () {
		lightmapables[0].GetComponent<SetLightmapsManually>().enableLightmapArray();

		foreach (GameObject map in lightmapables) {
			map.GetComponent<SetLightmapsManually>().enableLightmapSet();
		}
	}
}
