/*
 * Disables the wall's collider while the player collider is inside this trigger and re-enables it
 * once the player leaves, applying the flag each Update.
 */
using System;
using UnityEngine;

[Serializable]
public class ReverseWall : UnityEngine.MonoBehaviour
{
	public Collider player;

	public GameObject wall;

	private bool behindWall;

	public virtual void OnTriggerEnter(Collider collision)
	{
		if (collision == player)
		{
			behindWall = true;
		}
	}

	public virtual void OnTriggerExit(Collider collision)
	{
		if (collision == player)
		{
			behindWall = false;
		}
	}

	public virtual void Update()
	{
		if (behindWall)
		{
			wall.collider.enabled = false;
		}
		if (!behindWall)
		{
			wall.collider.enabled = true;
		}
	}
}
