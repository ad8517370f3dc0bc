/*
 * Each physics step, moves this object to the target's world X and Z, eases its height toward the
 * target's local height plus heightFromGround, and slerps its rotation toward the target's. The
 * eased rotation is kept for the next step.
 */
using UnityEngine;

[System.Serializable]
public class SmoothVehicleChassis : MonoBehaviour {
	
	public Transform target;
	public float rotationDamping = 5.0f;
	public float heightDamping = 1.0f;
	public float heightFromGround = -1.0f;
	
	/// <summary>
	/// Each Slerp starts from this stored value rather than from the current transform rotation.
	/// </summary>
	private Quaternion oldRotation;
	private Quaternion targetRotation;
	
	void Start() {
		oldRotation = transform.rotation;
	}
	
	void FixedUpdate ()
	{
		if(!target)
			return;
		
		float currentHeight = transform.localPosition.y;
		
		float targetHeight = target.localPosition.y + heightFromGround;
		
		targetRotation = target.rotation;
		
		var interRotation = Quaternion.Slerp(oldRotation, targetRotation, rotationDamping * Time.deltaTime);
		
		oldRotation = interRotation;
		

		// heightDamping times deltaTime is the SmoothStep fraction, clamped to 0..1.
		transform.position = new Vector3(target.position.x, Mathf.SmoothStep(currentHeight, targetHeight, Time.deltaTime * heightDamping), target.position.z);
		
		transform.rotation = interRotation;
	}
}
