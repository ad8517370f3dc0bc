/*
 * Drives the Vignetting effect on this camera from the car's speed every physics step. Below
 * mach1Speed, chromatic aberration comes from MathS.SuperLerp with ends 0 and 12, using
 * baseAccelerated, mach1 and the speed, and blur fades out. At or above it, aberration fades out
 * while blur and blurSpread ease toward 0.75 and 2.
 */
using System;
using UnityEngine;

[Serializable]
public class HUD_Cam : MonoBehaviour
{
    public GameObject car;
    private float maxBoostedSpeed;
    private int mach1;

    public virtual void Start()
    {
        this.maxBoostedSpeed = car.GetComponent<CarScript>().maxBoost;
        this.mach1 = car.GetComponent<CarScript>().mach1Speed;
    }

    public virtual void FixedUpdate()
    {
        float vehicleSpeed = this.car.GetComponent<CarScript>().speed;
        if (vehicleSpeed < this.mach1) {
            this.transform.GetComponent<Vignetting>().chromaticAberration = MathS.SuperLerp(0, 12, this.car.GetComponent<CarScript>().baseAccelerated, this.mach1, vehicleSpeed);
            // Inside FixedUpdate Time.deltaTime is the fixed step, so at 0.02 s each call closes
            // 16 percent of the remaining gap.
            this.transform.GetComponent<Vignetting>().blur = Mathf.Lerp(this.transform.GetComponent<Vignetting>().blur, 0, Time.deltaTime * 8);
            this.transform.GetComponent<Vignetting>().blurSpread = Mathf.Lerp(this.transform.GetComponent<Vignetting>().blurSpread, 0, Time.deltaTime * 8);
        }
        else {
            this.transform.GetComponent<Vignetting>().chromaticAberration = Mathf.Lerp(this.transform.GetComponent<Vignetting>().chromaticAberration, 0, Time.deltaTime * 8);
            this.transform.GetComponent<Vignetting>().blur = Mathf.Lerp(this.transform.GetComponent<Vignetting>().blur, 0.75f, Time.deltaTime * 8);
            this.transform.GetComponent<Vignetting>().blurSpread = Mathf.Lerp(this.transform.GetComponent<Vignetting>().blurSpread, 2, Time.deltaTime * 8);
        }
    }

    public virtual void Main()
    {
    }
}
