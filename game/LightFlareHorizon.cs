/*
 * Each frame, places this object at an offset in target's local space and turns it to face cam; it
 * does nothing while target is unset.
 */
using System;
using UnityEngine;

[Serializable]
public class LightFlareHorizon : MonoBehaviour
{
    public Transform target;
    public Transform cam;
    public float heightOffset;
    public float lateralOffset;
    public float depthOffset;
    
    public virtual void Update()
    {
        if (!target) return;

		transform.position = target.TransformPoint( lateralOffset, heightOffset, depthOffset );
		Vector3 targetPos = cam.position - transform.position;
		this.transform.rotation = Quaternion.LookRotation(targetPos);
    }

    public virtual void Main()
    {
    }
}
