/*
 * Spins this object about its local up axis at rotationalSpeed degrees per second, independent of
 * frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class LaserCircleRotate : MonoBehaviour
{
    public float rotationalSpeed = 1f;

    public virtual void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * this.rotationalSpeed);
    }

    public virtual void Main()
    {
    }
}
