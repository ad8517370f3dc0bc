/*
 * Runs a main-menu scene from the camera: it plays music and two looping engine clips, eases menu
 * buttons, a logo and a slate between set local positions, and moves the camera between two
 * anchors. Start binds four AudioSources by component order and schedules two timed flags, so
 * engine 1 ramps up after 10 seconds and input opens after 15. Update runs a four-state machine in
 * controlState: 0 is the button list, 1 and 2 show the slate with one of two materials, and 3 is
 * vehicle choice, where Fire1 loads one of two levels. toggleCamTarget picks which anchor and
 * which engine clip fade in.
 */
using System;
using UnityEngine;


[Serializable]
public class MainMenuCam : MonoBehaviour
{
	public Transform lookTarget;
	public Transform pos1;
	public Transform pos2;
	public Transform controlAndCreditSlate;
	public Transform logoElement;
	public Transform leftArrows;
	public Transform rightArrows;
	public Material controlsMat;
	public Material creditsMat;
	public Transform buttonRace;
	public Transform buttonControls;
	public Transform buttonCredits;
	public Transform buttonQuit;
	public Material buttonRaceNormal;
	public Material buttonControlsNormal;
	public Material buttonCreditsNormal;
	public Material buttonQuitNormal;
	public Material buttonRaceHover;
	public Material buttonControlsHover;
	public Material buttonCreditsHover;
	public Material buttonQuitHover;
	/// <summary>
	/// The hovered button gets the large X and Y and the others get the small ones, so a
	/// highlighted button is about 4/3 the size on both axes (0.267/0.2 and 0.2/0.15).
	/// </summary>
	private float buttonSmallX = 0.2f;
	private float buttonSmallY = 0.15f;
	private float buttonLargeX = 0.267f;
	private float buttonLargeY = 0.2f;
	/// <summary>
	/// Local X targets in state 0, each one lower in the list sitting further left.
	/// </summary>
	private float buttonRacePosX1 = 0.65f;
	private float buttonControlsPosX1 = 0.6f;
	private float buttonCreditsPosX1 = 0.55f;
	private float buttonQuitPosX1 = 0.485f;
	private float logoOnScreen = -0.575f;
	private float logoOffScreen = -1.2f;
	/// <summary>
	/// All four buttons share X 1.15, the target they slide to in states 1 to 3.
	/// </summary>
	private float buttonRacePosX2 = 1.15f;
	private float buttonControlsPosX2 = 1.15f;
	private float buttonCreditsPosX2 = 1.15f;
	private float buttonQuitPosX2 = 1.15f;
	/// <summary>
	/// False means pos1 and engine 1, true means pos2 and engine 2; in state 3 it also picks which
	/// level loads.
	/// </summary>
	public bool toggleCamTarget;
	/// <summary>
	/// 0 is the button list, 1 shows controlsMat on the slate, 2 shows creditsMat, 3 is vehicle
	/// choice.
	/// </summary>
	private int controlState;
	/// <summary>
	/// Index 0 to 3 of the highlighted button, wrapped in Update.
	/// </summary>
	private int mainMenuHover;
	/// <summary>
	/// Latches make a held stick move one step; each is cleared only when its axis reads exactly 0.
	/// </summary>
	private bool repeatStop;
	private bool repeatStopVehicle;
	float bloomValue = 0.1f;
	/// <summary>
	/// Tint alphas for the slate and the left arrows, eased in the switch.
	/// </summary>
	float alphaVal;
	float arrowAlpha;
	/// <summary>
	/// Set at 10 seconds; while atMainMenu is still false, the block at the end of Update ramps
	/// engine 1 up.
	/// </summary>
	bool engine1Go;
	bool atMainMenu;
	public float musicVolume = 0.75f;
	public float engine1Volume = 0.5f;
	public float engine2Volume = 0.5f;
	public float soundEffectsVolume = 0.5f;
	public AudioSource musicSource;
	public AudioSource engine1Source;
	public AudioSource engine2Source;
	public AudioSource soundEffectsSource;
	public AudioClip music;
	public AudioClip[] engines;
	public AudioClip[] soundEffects;
	
	public virtual void Start()
	{
		// Invoke calls these by name after the given seconds, leaving a 5-second window where
		// engine1Go is true and atMainMenu false.
		Invoke("StartEngineSound", 10);
		Invoke("ActivateInput", 15);
		
		// Starting at -0.5, the same Y that state 0 eases toward, the slate stays still on the
		// first frames.
		SetLocalY(controlAndCreditSlate, -0.5f);
		// GetComponents returns the AudioSources in the order they sit on this GameObject. Slots 0
		// to 3 become music, engine 1, engine 2 and effects, so there must be at least four and in
		// that order, or the indexing fails.
		AudioSource[] audioSources = gameObject.GetComponents<AudioSource>();
		musicSource = audioSources[0];
		engine1Source = audioSources[1];
		engine2Source = audioSources[2];
		soundEffectsSource = audioSources[3];
		
		musicSource.clip = music;
		musicSource.volume = musicVolume;
		musicSource.loop = true;
		musicSource.Play();
		
		// Both engine clips start playing silent and Update fades their volumes; engines needs at
		// least two entries.
		engine1Source.clip = engines[0];
		engine1Source.volume = 0;
		// Pitch starts at 0.5, climbs toward 1.75 in the 10 to 15 second window, then settles
		// toward 1.
		engine1Source.pitch = 0.5f;
		engine1Source.loop = true;
		engine1Source.Play();
		
		engine2Source.clip = engines[1];
		engine2Source.volume = 0;
		engine2Source.loop = true;
		engine2Source.Play();
		
		// No clip is set; sounds play through PlayOneShot with soundEffects 0 (Fire1), 1 (Fire2),
		// 2 (up or right) and 3 (down or left), so it needs four entries.
		soundEffectsSource.volume = soundEffectsVolume;
	}
	
	public virtual void ActivateInput()
	{
		atMainMenu = true;
	}
	
	public virtual void StartEngineSound()
	{
		engine1Go = true;
	}
	
	/// <summary>
	/// localPosition and localScale return struct copies, so each helper edits one component of a
	/// copy and writes it back.
	/// </summary>
	private static void SetLocalX(Transform target, float value)
	{
		Vector3 position = target.localPosition;
		position.x = value;
		target.localPosition = position;
	}
	
	private static void SetLocalY(Transform target, float value)
	{
		Vector3 position = target.localPosition;
		position.y = value;
		target.localPosition = position;
	}
	
	private static void SetScaleX(Transform target, float value)
	{
		Vector3 scale = target.localScale;
		scale.x = value;
		target.localScale = scale;
	}
	
	private static void SetScaleY(Transform target, float value)
	{
		Vector3 scale = target.localScale;
		scale.y = value;
		target.localScale = scale;
	}
	
	public virtual void Update()
	{
	// The static flag in MainMenuSlates starts a fade of the bloom threshold toward 0.95; Lerp
	// never reaches it, so it snaps to 0.95 and clears the flag once past 0.945.
	// BloomAndLensFlares must be on this GameObject.
	if( MainMenuSlates.bloomOut == true ) 
	{
		bloomValue = Mathf.Lerp(bloomValue, 0.95f, Time.deltaTime);
		gameObject.transform.GetComponent<BloomAndLensFlares>().bloomThreshhold = bloomValue;
		if(gameObject.transform.GetComponent<BloomAndLensFlares>().bloomThreshhold > 0.945f)
		{
			MainMenuSlates.bloomOut = false;
			gameObject.transform.GetComponent<BloomAndLensFlares>().bloomThreshhold = 0.95f;
		}	
	}
	
	// sharedMaterial edits the material asset itself, so every renderer using it changes; these
	// use the alphas from the previous frame.
	controlAndCreditSlate.renderer.sharedMaterial.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, alphaVal));
	leftArrows.renderer.sharedMaterial.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, arrowAlpha));
	
	// Both arrows bob 0.05 either side of ±0.675 at 8 radians per second, a period of about 0.785
	// seconds.
	SetLocalX(leftArrows, -0.675f + (Mathf.Sin(Time.time * 8) * 0.05f));
	SetLocalX(rightArrows, 0.675f + (Mathf.Sin(Time.time * 8) * 0.05f));
	
			switch (controlState)
			{
	case 0:
		// Lerp with t = deltaTime × k closes a fixed share of the remaining gap each frame: with k
		// = 6 at 60 fps that is 10%, so values approach their targets without quite reaching them.
		alphaVal = Mathf.Lerp(alphaVal, 0, Time.deltaTime * 8);
		arrowAlpha = Mathf.Lerp(arrowAlpha, 0, Time.deltaTime * 8);
		SetLocalY(controlAndCreditSlate, Mathf.Lerp(controlAndCreditSlate.localPosition.y, - 0.5f, Time.deltaTime * 4));
		SetLocalX(logoElement, Mathf.Lerp(logoElement.localPosition.x, logoOnScreen, Time.deltaTime * 6));
		SetLocalX(buttonRace, Mathf.Lerp(buttonRace.localPosition.x, buttonRacePosX1, Time.deltaTime * 6));
		SetLocalX(buttonControls, Mathf.Lerp(buttonControls.localPosition.x, buttonControlsPosX1, Time.deltaTime * 6));
		SetLocalX(buttonCredits, Mathf.Lerp(buttonCredits.localPosition.x, buttonCreditsPosX1, Time.deltaTime * 6));
		SetLocalX(buttonQuit, Mathf.Lerp(buttonQuit.localPosition.x, buttonQuitPosX1, Time.deltaTime * 6));
		// Pushing up gives a positive axis, which moves the highlight up the list by decrementing.
		if(Input.GetAxis("Vertical") > 0.2f && repeatStop == false && atMainMenu == true)
		{
		repeatStop = true;
		soundEffectsSource.PlayOneShot(soundEffects[2]);
		mainMenuHover--;
		}
		else if(Input.GetAxis("Vertical") < -0.2f && repeatStop == false && atMainMenu == true)
		{
		repeatStop = true;
		soundEffectsSource.PlayOneShot(soundEffects[3]);
		mainMenuHover++;
		}
		else if(Input.GetAxis("Vertical") == 0 && repeatStop == true && atMainMenu == true)
		repeatStop = false;
		// Wraps both ways: -1 becomes 3 and 4 becomes 0.
		if(mainMenuHover > 3)
		mainMenuHover = 0;
		else if(mainMenuHover < 0)
		mainMenuHover = 3;
		// Each branch rewrites all four scales and materials every frame, so only the hovered
		// button stays enlarged.
		if(mainMenuHover == 0)
			{
			SetScaleX(buttonRace, buttonLargeX);
			SetScaleY(buttonRace, buttonLargeY);
			SetScaleX(buttonControls, buttonSmallX);
			SetScaleY(buttonControls, buttonSmallY);
			SetScaleX(buttonCredits, buttonSmallX);
			SetScaleY(buttonCredits, buttonSmallY);
			SetScaleX(buttonQuit, buttonSmallX);
			SetScaleY(buttonQuit, buttonSmallY);
			buttonRace.renderer.sharedMaterial = buttonRaceHover;
			buttonControls.renderer.sharedMaterial = buttonControlsNormal;
			buttonCredits.renderer.sharedMaterial = buttonCreditsNormal;
			buttonQuit.renderer.sharedMaterial = buttonQuitNormal;
			// Only this branch checks atMainMenu; hover starts at 0 and only changes once
			// atMainMenu is set, so the other branches can't be reached before then.
			if(Input.GetButtonDown("Fire1") && atMainMenu == true)
			{
			//fire
			soundEffectsSource.PlayOneShot(soundEffects[0]);
			// Race leads to vehicle choice rather than loading a level directly.
			controlState = 3;
			}
			}
		else if(mainMenuHover == 1)
			{
			SetScaleX(buttonRace, buttonSmallX);
			SetScaleY(buttonRace, buttonSmallY);
			SetScaleX(buttonControls, buttonLargeX);
			SetScaleY(buttonControls, buttonLargeY);
			SetScaleX(buttonCredits, buttonSmallX);
			SetScaleY(buttonCredits, buttonSmallY);
			SetScaleX(buttonQuit, buttonSmallX);
			SetScaleY(buttonQuit, buttonSmallY);
			buttonRace.renderer.sharedMaterial = buttonRaceNormal;
			buttonControls.renderer.sharedMaterial = buttonControlsHover;
			buttonCredits.renderer.sharedMaterial = buttonCreditsNormal;
			buttonQuit.renderer.sharedMaterial = buttonQuitNormal;
			if(Input.GetButtonDown("Fire1"))
			{
			//fire
			soundEffectsSource.PlayOneShot(soundEffects[0]);
			controlState = 1;
			}
			}
		else if(mainMenuHover == 2)
			{
			SetScaleX(buttonRace, buttonSmallX);
			SetScaleY(buttonRace, buttonSmallY);
			SetScaleX(buttonControls, buttonSmallX);
			SetScaleY(buttonControls, buttonSmallY);
			SetScaleX(buttonCredits, buttonLargeX);
			SetScaleY(buttonCredits, buttonLargeY);
			SetScaleX(buttonQuit, buttonSmallX);
			SetScaleY(buttonQuit, buttonSmallY);
			buttonRace.renderer.sharedMaterial = buttonRaceNormal;
			buttonControls.renderer.sharedMaterial = buttonControlsNormal;
			buttonCredits.renderer.sharedMaterial = buttonCreditsHover;
			buttonQuit.renderer.sharedMaterial = buttonQuitNormal;
			if(Input.GetButtonDown("Fire1"))
			{
			//fire
			soundEffectsSource.PlayOneShot(soundEffects[0]);
			controlState = 2;
			}
			}
		else if(mainMenuHover == 3)
			{
			SetScaleX(buttonRace, buttonSmallX);
			SetScaleY(buttonRace, buttonSmallY);
			SetScaleX(buttonControls, buttonSmallX);
			SetScaleY(buttonControls, buttonSmallY);
			SetScaleX(buttonCredits, buttonSmallX);
			SetScaleY(buttonCredits, buttonSmallY);
			SetScaleX(buttonQuit, buttonLargeX);
			SetScaleY(buttonQuit, buttonLargeY);
			buttonRace.renderer.sharedMaterial = buttonRaceNormal;
			buttonControls.renderer.sharedMaterial = buttonControlsNormal;
			buttonCredits.renderer.sharedMaterial = buttonCreditsNormal;
			buttonQuit.renderer.sharedMaterial = buttonQuitHover;
			if(Input.GetButtonDown("Fire1"))
			{
			//fire
			soundEffectsSource.PlayOneShot(soundEffects[0]);
			// Application.Quit does nothing inside the editor.
			Application.Quit();
			}
			}
		break;
		
		
	case 1:
		// States 1 and 2 differ only in slate material: the slate fades to alpha 0.5 and rises to
		// Y 0 while everything else slides away; arrowAlpha keeps its value.
		alphaVal = Mathf.Lerp(alphaVal, 0.5f, Time.deltaTime * 8);
		controlAndCreditSlate.renderer.sharedMaterial = controlsMat;
		SetLocalY(controlAndCreditSlate, Mathf.Lerp(controlAndCreditSlate.localPosition.y, 0, Time.deltaTime * 4));
		SetLocalX(logoElement, Mathf.Lerp(logoElement.localPosition.x, logoOffScreen, Time.deltaTime * 6));
		SetLocalX(buttonRace, Mathf.Lerp(buttonRace.localPosition.x, buttonRacePosX2, Time.deltaTime * 6));
		SetLocalX(buttonControls, Mathf.Lerp(buttonControls.localPosition.x, buttonControlsPosX2, Time.deltaTime * 6));
		SetLocalX(buttonCredits, Mathf.Lerp(buttonCredits.localPosition.x, buttonCreditsPosX2, Time.deltaTime * 6));
		SetLocalX(buttonQuit, Mathf.Lerp(buttonQuit.localPosition.x, buttonQuitPosX2, Time.deltaTime * 6));
		if(Input.GetButtonDown("Fire2"))
		{
		//fire
		soundEffectsSource.PlayOneShot(soundEffects[1]);
		// Back to state 0, where the slate fades and sinks to -0.5 and the buttons slide back in.
		controlState = 0;
		}
		break;
		
		
	case 2:
		alphaVal = Mathf.Lerp(alphaVal, 0.5f, Time.deltaTime * 8);
		controlAndCreditSlate.renderer.sharedMaterial = creditsMat;
		SetLocalY(controlAndCreditSlate, Mathf.Lerp(controlAndCreditSlate.localPosition.y, 0, Time.deltaTime * 4));
		SetLocalX(logoElement, Mathf.Lerp(logoElement.localPosition.x, logoOffScreen, Time.deltaTime * 6));
		SetLocalX(buttonRace, Mathf.Lerp(buttonRace.localPosition.x, buttonRacePosX2, Time.deltaTime * 6));
		SetLocalX(buttonControls, Mathf.Lerp(buttonControls.localPosition.x, buttonControlsPosX2, Time.deltaTime * 6));
		SetLocalX(buttonCredits, Mathf.Lerp(buttonCredits.localPosition.x, buttonCreditsPosX2, Time.deltaTime * 6));
		SetLocalX(buttonQuit, Mathf.Lerp(buttonQuit.localPosition.x, buttonQuitPosX2, Time.deltaTime * 6));
		if(Input.GetButtonDown("Fire2"))
		{
		//fire
		soundEffectsSource.PlayOneShot(soundEffects[1]);
		controlState = 0;
		}
		break;
		
		
	case 3:
		// Unlike the other states, the slate is hidden and moved at once rather than eased.
		alphaVal = 0f;
		arrowAlpha = Mathf.Lerp(arrowAlpha, 0.5f, Time.deltaTime * 8);
		SetLocalY(controlAndCreditSlate, -0.5f);
		SetLocalX(logoElement, Mathf.Lerp(logoElement.localPosition.x, logoOffScreen, Time.deltaTime * 6));
		SetLocalX(buttonRace, Mathf.Lerp(buttonRace.localPosition.x, buttonRacePosX2, Time.deltaTime * 6));
		SetLocalX(buttonControls, Mathf.Lerp(buttonControls.localPosition.x, buttonControlsPosX2, Time.deltaTime * 6));
		SetLocalX(buttonCredits, Mathf.Lerp(buttonCredits.localPosition.x, buttonCreditsPosX2, Time.deltaTime * 6));
		SetLocalX(buttonQuit, Mathf.Lerp(buttonQuit.localPosition.x, buttonQuitPosX2, Time.deltaTime * 6));
		// Right selects vehicle 1 (toggleCamTarget false) and left vehicle 2.
		if(Input.GetAxis("Horizontal") > 0.2f && repeatStopVehicle == false)
		{
		repeatStopVehicle = true;
		soundEffectsSource.PlayOneShot(soundEffects[2]);
		toggleCamTarget = false;
		}
		else if(Input.GetAxis("Horizontal") < -0.2f && repeatStopVehicle == false)
		{
		repeatStopVehicle = true;
		soundEffectsSource.PlayOneShot(soundEffects[3]);
		toggleCamTarget = true;
		}
		else if(Input.GetAxis("Horizontal") == 0)
		repeatStopVehicle = false;
		// Fire1 loads a level by name; toggleCamTarget decides which one.
		if(Input.GetButtonDown("Fire1") && toggleCamTarget == false)
		{
		//fire
		soundEffectsSource.PlayOneShot(soundEffects[0]);
		Application.LoadLevel("ReloadVehicle1");
		}
		else if(Input.GetButtonDown("Fire1") && toggleCamTarget == true)
		{
		//fire
		soundEffectsSource.PlayOneShot(soundEffects[0]);
		Application.LoadLevel("ReloadVehicle2");
		}
		else if(Input.GetButtonDown("Fire2"))
		{
		//fire
		soundEffectsSource.PlayOneShot(soundEffects[1]);
		controlState = 0;
		}
		
		break;
		}
	// The camera aims before its position is eased, so it looks from last frame's position.
	transform.LookAt(lookTarget);
	
	// Neither branch runs before atMainMenu is set, so the camera stays where the scene placed it.
	if(!toggleCamTarget && atMainMenu == true)
	{
		transform.position = Vector3.Lerp(transform.position, pos1.position, Time.deltaTime * 4);
		engine1Source.volume = Mathf.Lerp(engine1Source.volume, engine1Volume, Time.deltaTime * 1);
		// Only engine 1's pitch is eased; engine 2 keeps its default pitch.
		engine1Source.pitch = Mathf.Lerp(engine1Source.pitch, 1, Time.deltaTime * 2);
		engine2Source.volume = Mathf.Lerp(engine2Source.volume, 0, Time.deltaTime * 1);
		// Arrows are enabled or disabled only in state 3; elsewhere they keep their last setting
		// and are faded by arrowAlpha.
		if(controlState == 3)
		{
			leftArrows.renderer.enabled = true;
			rightArrows.renderer.enabled = false;
		}
	}
	else if(toggleCamTarget == true && atMainMenu == true)
	{
		transform.position = Vector3.Lerp(transform.position, pos2.position, Time.deltaTime * 4);
		engine1Source.volume = Mathf.Lerp(engine1Source.volume, 0, Time.deltaTime * 1);
		engine2Source.volume = Mathf.Lerp(engine2Source.volume, engine2Volume, Time.deltaTime * 1);
		if(controlState == 3)
		{
			leftArrows.renderer.enabled = false;
			rightArrows.renderer.enabled = true;
		}
	}
	// With t = deltaTime / 2 at 60 fps, about 0.83% of the gap closes each frame, so over 5
	// seconds pitch climbs from 0.5 to about 1.65 before the branch at 359 takes over.
	if(engine1Go == true && atMainMenu == false)
	{
		engine1Source.volume = Mathf.Lerp(engine1Source.volume, engine1Volume, Time.deltaTime / 2);
		engine1Source.pitch = Mathf.Lerp(engine1Source.pitch, 1.75f, Time.deltaTime / 2);
	}
	}
}
