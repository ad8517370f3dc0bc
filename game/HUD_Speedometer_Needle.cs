using System;
using UnityEngine;

[Serializable]
public class HUD_Speedometer_Needle : MonoBehaviour
{
    public GameObject car;
    private float maxBoostedSpeed;

    public virtual void Start()
    {
        this.maxBoostedSpeed = car.GetComponent<CarScript>().maxBoost;
    }

    // lerp rotation of needle in local Z axis based on speed / maxboost
    public virtual void Update()
    {
        // A zero maxBoost makes the ratio infinite or NaN. LerpAngle clamps t to 0..1, so speeds
        // past maxBoost pin the needle at 337.5, and half of maxBoost gives 270.
        float speedRatio = car.GetComponent<CarScript>().speed / this.maxBoostedSpeed;

        // lerp to 337.5 as a maximum rotation - 202.5
        float rotation = Mathf.LerpAngle(202.5f, 337.5f, speedRatio);

        // localEulerAngles returns a copy, so z is changed on it and then written back.
        Vector3 ea = this.transform.localEulerAngles; 
        ea.z = rotation; 
        this.transform.localEulerAngles = ea;
    }

    public virtual void Main()
    {
    }
}
