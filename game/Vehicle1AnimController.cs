/*
 * Mirrors the car's CarScript state onto the vehicle model each frame: it plays quick-boost lean
 * clips on button presses and shows or hides exo-kit pieces as the kit level rises or falls.
 * Update reads the car's values by name and compares the kit level with the last level it acted
 * on. On a rise it plays that layer's clip forward and shows its pieces. On a drop it plays the
 * clip of the layer above in reverse and schedules a LoseKitLayer method to hide those pieces one
 * second later.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class Vehicle1AnimController : MonoBehaviour
{
	public GameObject car;
	public GameObject ExoKit01Left;
	public GameObject ExoKit01Right;
	public GameObject ExoKit02;
	public GameObject ExoKit03Left;
	public GameObject ExoKit03Right;
	public GameObject ExoKit04Left;
	public GameObject ExoKit04Right;
	
	private float qBCoolDown;
	private float qBChunk;
	private int currentKitLevel;
	/// <summary>
	/// Kit level this script last reacted to. It starts at 0, so a level of 0 on the first frames
	/// triggers neither the rise nor the drop chain.
	/// </summary>
	private int lastExoKit;

	
	/// <summary>
	/// Hides every kit piece so each one appears only after Update sees its level reached.
	/// </summary>
	public virtual void Start()
	{
		//1
		ExoKit01Left.renderer.enabled = false;
		ExoKit01Right.renderer.enabled = false;
		//2
		ExoKit02.renderer.enabled = false;
		//3
		ExoKit03Left.renderer.enabled = false;
		ExoKit03Right.renderer.enabled = false;
		//4
		ExoKit04Left.renderer.enabled = false;
		ExoKit04Right.renderer.enabled = false;
	}
	
	public virtual void Update()
	{
		// The car's values are fetched by name through the runtime property lookup every frame, so
		// CarScript must expose members with exactly these names for the lookup to succeed.
		qBCoolDown = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(car.GetComponent("CarScript"), "quickBoostCoolDown"));
		qBChunk = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(car.GetComponent("CarScript"), "quickBoostChunk"));
		
		currentKitLevel = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(car.GetComponent("CarScript"), "currentEXOKIT"));

		
		// Quick-boost clips play only when the cooldown has reached the chunk value and the car's
		// noGround flag is false.
		if (!(qBCoolDown < qBChunk) && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(car.GetComponent("CarScript"), "noGround"), false))
		{
			if ((Input.GetButtonDown("Fire3")) || (Input.GetButtonDown("Left Bumper")))
			{
				// Stopping both clips before playing makes a repeated press restart the lean from
				// its first frame and cuts off a lean to the other side.
				this.animation.Stop("quickBoostRight");
				this.animation.Stop("quickBoostLeft");
				this.animation.Play("quickBoostLeft");
			}
			
			if ((Input.GetButtonDown("Fire2")) || (Input.GetButtonDown("Right Bumper")))
			{
				this.animation.Stop("quickBoostLeft");
				this.animation.Stop("quickBoostRight");
				this.animation.Play("quickBoostRight");
			}
		}
		
		
		// Each rise branch also compares against lastExoKit, so a change is handled on one frame
		// only. Only the branch equal to the new level runs, so a jump from 0 to 3 plays and shows
		// layer 3 alone.
		if ((currentKitLevel == 1) && (currentKitLevel > lastExoKit))
		{
			lastExoKit = currentKitLevel;
			// A rise within a second of losing this kit keeps its pieces shown.
			CancelInvoke("LoseKitLayer1");
			
			// The speed is set back to a positive value here because the drop branch leaves this
			// clip at -2.
			this.animation["Vehicle01EXOKit01Anim"].speed = 1;
			this.animation.Play("Vehicle01EXOKit01Anim");
			ExoKit01Left.renderer.enabled = true;
			ExoKit01Right.renderer.enabled = true;
		}
		else if ((currentKitLevel == 2) && (currentKitLevel > lastExoKit))
		{
			lastExoKit = currentKitLevel;
			CancelInvoke("LoseKitLayer2");
			
			this.animation["Vehicle01EXOKit02Anim"].speed = 1.5f;
			this.animation.Play("Vehicle01EXOKit02Anim");
			ExoKit02.renderer.enabled = true;
		}
		else if ((currentKitLevel == 3) && (currentKitLevel > lastExoKit))
		{
			lastExoKit = currentKitLevel;
			CancelInvoke("LoseKitLayer3");
			
			this.animation["Vehicle01EXOKit03Anim"].speed = 1.25f;
			this.animation.Play("Vehicle01EXOKit03Anim");
			ExoKit03Left.renderer.enabled = true;
			ExoKit03Right.renderer.enabled = true;
		}
		else if ((currentKitLevel == 4) && (currentKitLevel > lastExoKit))
		{
			lastExoKit = currentKitLevel;
			CancelInvoke("LoseKitLayer4");
			
			this.animation["Vehicle01EXOKit04Anim"].speed = 1.5f;
			this.animation.Play("Vehicle01EXOKit04Anim");
			ExoKit04Left.renderer.enabled = true;
			ExoKit04Right.renderer.enabled = true;
		}
		
		
		
		
		
		
		// The drop chain uses the opposite comparison, so a frame runs at most one of the two
		// chains. Dropping to level n reverses the clip of layer n+1; for example, falling from 2
		// to 1 reverses the Kit02 clip.
		if ((currentKitLevel == 0) && (currentKitLevel < lastExoKit))
		{
			lastExoKit = currentKitLevel;
			
			this.animation["Vehicle01EXOKit01Anim"].speed = -2;
			// Starting at the clip's end lets the negative speed play it backward to its start; at
			// speed -2, a clip of length L takes L/2 seconds.
			this.animation["Vehicle01EXOKit01Anim"].time = this.animation["Vehicle01EXOKit01Anim"].length;
			this.animation.Play("Vehicle01EXOKit01Anim");
			// The pieces stay visible for a fixed one second while the reverse clip plays,
			// whatever the clip's length, and then LoseKitLayer1 hides them.
			Invoke("LoseKitLayer1", 1);
		}
		else if ((currentKitLevel == 1) && (currentKitLevel < lastExoKit))
		{
			lastExoKit = currentKitLevel;
			
			this.animation["Vehicle01EXOKit02Anim"].speed = -3f;
			this.animation["Vehicle01EXOKit02Anim"].time = this.animation["Vehicle01EXOKit02Anim"].length;
			this.animation.Play("Vehicle01EXOKit02Anim");
			Invoke("LoseKitLayer2", 1);
		}
		else if ((currentKitLevel == 2) && (currentKitLevel < lastExoKit))
		{
			lastExoKit = currentKitLevel;
			
			this.animation["Vehicle01EXOKit03Anim"].speed = -2.5f;
			this.animation["Vehicle01EXOKit03Anim"].time = this.animation["Vehicle01EXOKit03Anim"].length;
			this.animation.Play("Vehicle01EXOKit03Anim");
			Invoke("LoseKitLayer3", 1);
		}
		else if ((currentKitLevel == 3) && (currentKitLevel < lastExoKit))
		{
			lastExoKit = currentKitLevel;
			
			this.animation["Vehicle01EXOKit04Anim"].speed = -3f;
			this.animation["Vehicle01EXOKit04Anim"].time = this.animation["Vehicle01EXOKit04Anim"].length;
			this.animation.Play("Vehicle01EXOKit04Anim");
			Invoke("LoseKitLayer4", 1);
		}
	}
	
	/// <summary>
	/// Update calls this by name through Invoke and CancelInvoke, so renaming it means changing
	/// those strings too.
	/// </summary>
	public virtual void LoseKitLayer1()
	{
		ExoKit01Left.renderer.enabled = false;
		ExoKit01Right.renderer.enabled = false;
	}
	
	public virtual void LoseKitLayer2()
	{
		ExoKit02.renderer.enabled = false;
	}
	
	public virtual void LoseKitLayer3()
	{
		ExoKit03Left.renderer.enabled = false;
		ExoKit03Right.renderer.enabled = false;
	}
	
	public virtual void LoseKitLayer4()
	{
		ExoKit04Left.renderer.enabled = false;
		ExoKit04Right.renderer.enabled = false;
	}
}
