/*
 * Each frame, mutes this object's AudioSource while the vehicle's CarScript reports a speed above
 * its mach1Speed, cached at Start, and unmutes it otherwise; a speed exactly at mach1Speed stays
 * audible.
 */
using System;
using UnityEngine;

[Serializable]
public class CrowdCheerLoop : MonoBehaviour
{
    public GameObject vehicle;
    private float vehicleSpeed;
    private int mach1Speed;

    public virtual void Start()
    {
        this.mach1Speed = vehicle.GetComponent<CarScript>().mach1Speed;
    }

    public virtual void Update()
    {
        this.vehicleSpeed = this.vehicle.GetComponent<CarScript>().speed;
        if (this.vehicleSpeed > this.mach1Speed) {
            this.transform.GetComponent<AudioSource>().mute = true;
        }
        else {
            this.transform.GetComponent<AudioSource>().mute = false;
        }
    }

    public virtual void Main()
    {
    }
}
