/*
 * Drives the second vehicle's model from its car's CarScript values with the same per-frame
 * pattern: quick-boost side clips on button presses, and exo-kit layers shown or hidden as the kit
 * level changes. Update pulls the cooldown, chunk and kit level by name each frame. It raises a
 * layer by playing its clip forward and enabling its renderers. It lowers a layer by playing the
 * clip backward and scheduling that layer's LoseKitLayer method after one second. lastExoKit links
 * one frame to the next, and a scheduled hide is cancelled if the same layer rises again first.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class Vehicle2AnimController : MonoBehaviour
{
	public GameObject car;
	public GameObject ExoKit01;
	public GameObject ExoKit02Left;
	public GameObject ExoKit02Right;
	public GameObject ExoKit03;
	public GameObject ExoKit04Left;
	public GameObject ExoKit04Right;
	
	private float qBCoolDown;
	private float qBChunk;
	private int currentKitLevel;
	/// <summary>
	/// Starts at 0 and is updated on every handled change, so each rise or drop is acted on once
	/// rather than on every frame.
	/// </summary>
	private int lastExoKit;

	
	/// <summary>
	/// Every kit renderer starts disabled, and within this class only the rise branches in Update
	/// turn them on.
	/// </summary>
	public virtual void Start()
	{
		//1
		ExoKit01.renderer.enabled = false;
		//2
		ExoKit02Left.renderer.enabled = false;
		ExoKit02Right.renderer.enabled = false;
		//3
		ExoKit03.renderer.enabled = false;
		//4
		ExoKit04Left.renderer.enabled = false;
		ExoKit04Right.renderer.enabled = false;
	}
	
	public virtual void Update()
	{
		qBCoolDown = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(car.GetComponent("CarScript"), "quickBoostCoolDown"));
		qBChunk = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(car.GetComponent("CarScript"), "quickBoostChunk"));
		
		currentKitLevel = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(car.GetComponent("CarScript"), "currentEXOKIT"));

		
		// Both side boosts require the cooldown to be at least the chunk value and noGround to
		// equal false; otherwise presses are ignored and nothing is queued.
		if (!(qBCoolDown < qBChunk) && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(car.GetComponent("CarScript"), "noGround"), false))
		{
			if ((Input.GetButtonDown("Fire3")) || (Input.GetButtonDown("Left Bumper")))
			{
				this.animation.Stop("Vehicle02_QBRight");
				this.animation.Stop("Vehicle02_QBLeft");
				
				// The speed is set on each press, so the clip plays at 3.5 times its normal rate,
				// about 0.29 s for each second of clip.
				this.animation["Vehicle02_QBLeft"].speed = 3.5f;
				this.animation.Play("Vehicle02_QBLeft");
			}
			
			if ((Input.GetButtonDown("Fire2")) || (Input.GetButtonDown("Right Bumper")))
			{
				this.animation.Stop("Vehicle02_QBRight");
				this.animation.Stop("Vehicle02_QBLeft");
				
				this.animation["Vehicle02_QBRight"].speed = 3.5f;
				this.animation.Play("Vehicle02_QBRight");
			}
		}
		
		
		// Only the branch whose level equals the new value runs, so a jump from 1 to 4 shows layer
		// 4 without layers 2 or 3.
		if ((currentKitLevel == 1) && (currentKitLevel > lastExoKit))
		{
			lastExoKit = currentKitLevel;
			// A rise within a second of losing this kit keeps its pieces shown.
			CancelInvoke("LoseKitLayer1");
			
			// A positive speed is written each time because the drop branch leaves this clip at
			// -0.5; at 0.25 the clip runs four times slower than authored.
			this.animation["Vehicle02EXOKit01Anim"].speed = 0.25f;
			this.animation.Play("Vehicle02EXOKit01Anim");
			ExoKit01.renderer.enabled = true;
		}
		else if ((currentKitLevel == 2) && (currentKitLevel > lastExoKit))
		{
			lastExoKit = currentKitLevel;
			CancelInvoke("LoseKitLayer2");
			
			this.animation["Vehicle02EXOKit02Anim"].speed = 1.25f;
			this.animation.Play("Vehicle02EXOKit02Anim");
			ExoKit02Left.renderer.enabled = true;
			ExoKit02Right.renderer.enabled = true;
		}
		else if ((currentKitLevel == 3) && (currentKitLevel > lastExoKit))
		{
			lastExoKit = currentKitLevel;
			CancelInvoke("LoseKitLayer3");
			
			this.animation["Vehicle02EXOKit03Anim"].speed = 0.75f;
			this.animation.Play("Vehicle02EXOKit03Anim");
			ExoKit03.renderer.enabled = true;
		}
		else if ((currentKitLevel == 4) && (currentKitLevel > lastExoKit))
		{
			lastExoKit = currentKitLevel;
			CancelInvoke("LoseKitLayer4");
			
			this.animation["Vehicle02EXOKit04Anim"].speed = 1.25f;
			this.animation.Play("Vehicle02EXOKit04Anim");
			ExoKit04Left.renderer.enabled = true;
			ExoKit04Right.renderer.enabled = true;
		}
		
		
		
		
		
		
		// Falling to level n reverses the clip of layer n+1, so a drop of more than one level
		// reverses only the layer just above the new level.
		if ((currentKitLevel == 0) && (currentKitLevel < lastExoKit))
		{
			lastExoKit = currentKitLevel;
			
			this.animation["Vehicle02EXOKit01Anim"].speed = -0.5f;
			// Setting the time to the clip's length lets the negative speed run it from end to
			// start. At -0.5, a 1 s clip takes 2 s, so its pieces are hidden by the 1 s delay
			// below before the reverse play reaches the start.
			this.animation["Vehicle02EXOKit01Anim"].time = this.animation["Vehicle02EXOKit01Anim"].length;
			this.animation.Play("Vehicle02EXOKit01Anim");
			// The one-second delay is the window in which the rise branch's CancelInvoke can keep
			// these pieces shown.
			Invoke("LoseKitLayer1", 1);
		}
		else if ((currentKitLevel == 1) && (currentKitLevel < lastExoKit))
		{
			lastExoKit = currentKitLevel;
			
			this.animation["Vehicle02EXOKit02Anim"].speed = -2.5f;
			this.animation["Vehicle02EXOKit02Anim"].time = this.animation["Vehicle02EXOKit02Anim"].length;
			this.animation.Play("Vehicle02EXOKit02Anim");
			Invoke("LoseKitLayer2", 1);
		}
		else if ((currentKitLevel == 2) && (currentKitLevel < lastExoKit))
		{
			lastExoKit = currentKitLevel;
			
			this.animation["Vehicle02EXOKit03Anim"].speed = -1.5f;
			this.animation["Vehicle02EXOKit03Anim"].time = this.animation["Vehicle02EXOKit03Anim"].length;
			this.animation.Play("Vehicle02EXOKit03Anim");
			Invoke("LoseKitLayer3", 1);
		}
		else if ((currentKitLevel == 3) && (currentKitLevel < lastExoKit))
		{
			lastExoKit = currentKitLevel;
			
			this.animation["Vehicle02EXOKit04Anim"].speed = -2f;
			this.animation["Vehicle02EXOKit04Anim"].time = this.animation["Vehicle02EXOKit04Anim"].length;
			this.animation.Play("Vehicle02EXOKit04Anim");
			Invoke("LoseKitLayer4", 1);
		}
	}
	
	/// <summary>
	/// Update calls this by name through Invoke and CancelInvoke, so its name must match those
	/// strings.
	/// </summary>
	public virtual void LoseKitLayer1()
	{
		ExoKit01.renderer.enabled = false;
	}
	
	public virtual void LoseKitLayer2()
	{
		ExoKit02Left.renderer.enabled = false;
		ExoKit02Right.renderer.enabled = false;
	}
	
	public virtual void LoseKitLayer3()
	{
		ExoKit03.renderer.enabled = false;
	}
	
	public virtual void LoseKitLayer4()
	{
		ExoKit04Left.renderer.enabled = false;
		ExoKit04Right.renderer.enabled = false;
	}
}
