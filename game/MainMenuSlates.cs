/*
 * Plays a timed splash sequence on menuLayer1's shared material: 4.5 seconds after Start the first
 * slate fades out, the second slate's material then fades in, and finally it fades out fast.
 * Update writes alphaValue into the _TintColor alpha every frame; three flags run the phases in
 * order, each phase setting the next when it crosses its threshold.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenuSlates : UnityEngine.MonoBehaviour
{
	private float alphaValue;

	private bool slate1Lerp;

	private bool slate2Lerp;

	private bool finalLerp;

	public Material slate1Material;

	public Material slate2Material;

	[NonSerialized]
	public static bool bloomOut;

	public Transform menuLayer1;

	public Transform menuLayer2;

	public MainMenuSlates()
	{
		alphaValue = 1f;
	}

	public virtual void Start()
	{
		menuLayer1.renderer.sharedMaterial = slate1Material;
		Invoke("Slate1", 4.5f);
	}

	public virtual void Update()
	{
		Color color =  new Color(0.5f, 0.5f, 0.5f, alphaValue);
		menuLayer1.renderer.sharedMaterial.SetColor("_TintColor", color);
		if (slate1Lerp)
		{
			alphaValue =  Mathf.Lerp(alphaValue, 0.0f, Time.deltaTime * 2);
			if (alphaValue < 0.001f)
			{
				slate1Lerp = false;
				alphaValue = 0;
				Slate2();
			}
		}
		if (slate2Lerp)
		{
			menuLayer1.renderer.sharedMaterial = slate2Material;
			alphaValue =  Mathf.Lerp(alphaValue, 1f, Time.deltaTime);
			if (alphaValue > 0.999f)
			{
				slate2Lerp = false;
				alphaValue = 1.0f;
				menuLayer2.renderer.enabled = false;
				FadeOut();
			}
		}
		if (finalLerp)
		{
			bloomOut = true;
			alphaValue =  Mathf.Lerp(alphaValue, 0.0f, Time.deltaTime * 6);
			if (alphaValue < 0.001f)
			{
				finalLerp = false;
				alphaValue = 0;
			}
		}
	}

	public virtual void Slate1()
	{
		slate1Lerp = true;
	}

	public virtual void Slate2()
	{
		slate2Lerp = true;
	}

	public virtual void FadeOut()
	{
		finalLerp = true;
	}
}
