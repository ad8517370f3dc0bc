/*
 * Sets the speed-line particle emission rate every frame from the car's CarScript trigger input,
 * speed and boost state. Start caches the particle system and the maximum boost value.
 */
using UnityEngine;

[System.Serializable]
public class Speedlines : MonoBehaviour
{
	public GameObject car;
	
	private ParticleSystem speedLines;
	
	private float maxBoostedSpeed;

	void Start () 
	{
		speedLines = GameObject.Find("Particle_SpeedLines").GetComponent<ParticleSystem>();
		maxBoostedSpeed = ((CarScript)car.GetComponent("CarScript")).maxBoost;
	}

	void Update () 
	{
		// Lines are shown only when the Trigger axis is negative and speed is above minSpeed.
		// Otherwise emission is zero.
		if(Input.GetAxis("Trigger") >= 0 || ((CarScript)car.GetComponent("CarScript")).speed <= ((CarScript)car.GetComponent("CarScript")).minSpeed)
		{
			speedLines.emissionRate = 0;
		}
		else if (((CarScript)car.GetComponent("CarScript")).isBoosting == true)
		{
			// This is the same SuperLerp call as the non-boost branch, with 384 instead of 72 as
			// its first argument.
			speedLines.emissionRate = MathS.SuperLerp(384, 0, ((CarScript)car.GetComponent("CarScript")).minSpeed, maxBoostedSpeed, ((CarScript)car.GetComponent("CarScript")).speed);
		}
		else
		{
			speedLines.emissionRate = MathS.SuperLerp(72, 0, ((CarScript)car.GetComponent("CarScript")).minSpeed, maxBoostedSpeed, ((CarScript)car.GetComponent("CarScript")).speed);
		}
	}
}
