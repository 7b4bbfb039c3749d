/*
 * Each physics step reads the object's Euler angles, clamps z and then x to the configured limits,
 * and rebuilds the rotation from the adjusted angles. Because eulerAngles reports values from 0 to
 * 360, angles above 180 are treated as a swing to the negative side. A minimum is only checked
 * against angles above 180, and a maximum only against angles below 180. For example, with maxZRot
 * 20 and z at 30, z becomes 20; with minZRot 340 and z at 330, z becomes 340.
 */
using UnityEngine;

public class TransformLimiter : MonoBehaviour {

	private Vector3 rotation;
	private Quaternion oldRotation;

//This script limits the up,down,left, and right swing of this object.
	public float maxXRot;
	public float minXRot;
	public float maxYRot;
	public float minYRot;
	public float maxZRot;
	public float minZRot;
	
	void Start () {
		
		
	}
	
	void FixedUpdate () {

		// All three axes are copied so that Quaternion.Euler(rotation) keeps the unclamped axes,
		// including y, unchanged.
		rotation.y = transform.rotation.eulerAngles.y;
		rotation.x = transform.rotation.eulerAngles.x;
		rotation.z = transform.rotation.eulerAngles.z;
		
		
		if (transform.rotation.eulerAngles.z < minZRot && transform.rotation.eulerAngles.z > 180)
				{
						rotation.z = minZRot;
						transform.rotation = Quaternion.AngleAxis(minZRot, Vector3.forward);
						transform.rotation = Quaternion.Euler(rotation);
				}
		else if (transform.rotation.eulerAngles.z > maxZRot)
				if(transform.rotation.eulerAngles.z < 180)
				{
						rotation.z = maxZRot;
						transform.rotation = Quaternion.AngleAxis(maxZRot, Vector3.forward);
						transform.rotation = Quaternion.Euler(rotation);
				}

		
		
		// The x check reads the rotation after any z clamp above has already been applied.
		if (transform.rotation.eulerAngles.x < minXRot && transform.rotation.eulerAngles.x > 180)
				{
						rotation.x = minXRot;
						transform.rotation = Quaternion.AngleAxis(minXRot, Vector3.right);
						transform.rotation = Quaternion.Euler(rotation);
				}
		else if (transform.rotation.eulerAngles.x > maxXRot)
				if (transform.rotation.eulerAngles.x < 180)
				{
						rotation.x = maxXRot;
						transform.rotation = Quaternion.AngleAxis(maxXRot, Vector3.right);
						transform.rotation = Quaternion.Euler(rotation);
				}
		
	
	}
}
