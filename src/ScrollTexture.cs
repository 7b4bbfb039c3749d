/*
 * Scrolls this object's material each physics step by adding offsetChangeRate to its main texture
 * offset.
 */
using UnityEngine;

public class ScrollTexture : MonoBehaviour {
	
	public	Material scrollMaterial;
	public Vector2 offsetChangeRate;
	
	void OnEnable () {
		scrollMaterial = GetComponent<Renderer>().material;
	}
	
	
	void FixedUpdate () {
		scrollMaterial.mainTextureOffset += offsetChangeRate;
	}
}
