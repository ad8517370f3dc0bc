/*
 * Requests loading the RenvevikTestingScene level on every Update call.
 */
using System;
using UnityEngine;

[Serializable]
public class ReloadVehicle1 : UnityEngine.MonoBehaviour
{
	public virtual void Update()
	{
		Application.LoadLevel("RenvevikTestingScene");
	}
}
