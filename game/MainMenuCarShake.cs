/*
 * Bobs the object up and down each frame, oscillating between height and height plus 0.025 units.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenuCarShake : UnityEngine.MonoBehaviour
{
	public float height;

	public virtual void Update()
	{
		Vector3 localPosition = transform.localPosition;
		localPosition.y = Mathf.PingPong(Time.time * 6f, 0.025f) + height;
		transform.localPosition = localPosition;
	}

	public MainMenuCarShake()
	{
		height = 0.05f;
	}
}
