/*
 * Each frame, eases this object toward pos1 or pos2, chosen by the toggleCamTarget property of
 * cam's MainMenuCam component.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MainMenuLookAtTarget : UnityEngine.MonoBehaviour
{
	public GameObject cam;

	public Transform pos1;

	public Transform pos2;

	public virtual void Update()
	{
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(cam.GetComponent("MainMenuCam"), "toggleCamTarget"), false))
		{
			// Moves a deltaTime-scaled fraction of the remaining gap, so motion slows as it nears
			// the target.
			transform.position = Vector3.Lerp(transform.position, pos1.position, Time.deltaTime * 4);
		}
		else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(cam.GetComponent("MainMenuCam"), "toggleCamTarget"), true))
		{
			transform.position = Vector3.Lerp(transform.position, pos2.position, Time.deltaTime * 4);
		}
	}
}
