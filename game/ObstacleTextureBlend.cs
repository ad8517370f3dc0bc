/*
 * Couples an obstacle's shader blend and flyby sound to the car's distance and speed. Each frame
 * it scales AudioSource volume from speed and mutes it when speed exceeds mach1Speed, HUD_Main.go
 * is false, this renderer is disabled or the race has ended. Within visibleDistance the flyby clip
 * plays once if not already playing; beyond it the source is stopped.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ObstacleTextureBlend : UnityEngine.MonoBehaviour
{
	public Transform car;

	public AudioClip flyby;

	public float visibleDistance;

	private float dist;

	private bool toBePlaying;

	/// <summary>
	/// Read once in Start, so later changes to the car's value are not picked up.
	/// </summary>
	private object mach1Speed;

	public virtual void Start()
	{
		mach1Speed =  UnityRuntimeServices.GetProperty(car.GetComponent("CarScript"), "mach1Speed");
		RuntimeServices.SetProperty(transform.GetComponent("AudioSource"), "clip", flyby);
	}

	public virtual void Update()
	{
		if (toBePlaying)
		{
			toBePlaying = false;
		}
		object speed = UnityRuntimeServices.GetProperty(car.GetComponent("CarScript"), "speed");
		RuntimeServices.SetProperty(transform.GetComponent("AudioSource"), "volume", MathS.SuperLerp(0f, 0.85f, 650, 800, RuntimeServices.UnboxSingle(speed)));
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", speed, mach1Speed)) || HUD_Main.go == false || renderer.enabled == false || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(car.GetComponent("PlayerManager"), "endOfRace"), true))
		{
			RuntimeServices.SetProperty(transform.GetComponent("AudioSource"), "mute", true);
		}
		else
		{
			RuntimeServices.SetProperty(transform.GetComponent("AudioSource"), "mute", false);
		}
		dist = Vector3.Distance(transform.position, car.position);
		// Taken before dist is clamped below: with visibleDistance 48, dist 96 gives 0.5 and dist
		// 24 gives 2; a zero distance gives infinity rather than an exception. The ratio feeds
		// SuperLerp with the range 0.5 to 1.
		float distanceRatio = visibleDistance / dist;
		if (dist < visibleDistance)
		{
			dist = visibleDistance;
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(transform.GetComponent("AudioSource"), "isPlaying"), false))
			{
				UnityRuntimeServices.Invoke(transform.GetComponent("AudioSource"), "PlayOneShot", new object[] { flyby }, typeof(MonoBehaviour));
			}
		}
		if (dist > visibleDistance)
		{
			UnityRuntimeServices.Invoke(transform.GetComponent("AudioSource"), "Stop", new object[0], typeof(MonoBehaviour));
		}
		float blend = MathS.SuperLerp(0.0f, 1.0f, 0.5f, 1.0f, distanceRatio);
		renderer.material.SetFloat("_Blend", blend);
	}

	public ObstacleTextureBlend()
	{
		visibleDistance = 48f;
		toBePlaying = true;
	}
}
