/*
 * Drives the human racer. It turns the race clock into a text time and counts laps from the
 * checkpoint ids that the triggers write. It derives race position from static counters that other
 * code shifts, and feeds stick, trigger and button input into the inherited input fields.
 */
using UnityEngine;

public class PlayerManager : InputManager 
{
	public static int amountOfRacers = 1;
	public static int lastPlayerCheckpoint;
	bool gate;
	public static int lapsTraveledByPlayer;
	public static int positionOfPlayer;
	public static string raceTime;
	
	//Debug
	bool debugInfo = true;
	
	public static bool endOfRace;
	
	// ranking purpose
	static int racersInFront;
	static int racersInBack;
	
	// timer
	float timeFromBeginning;
	static float timeAfterGo;
	int finalPosition;
	float finalTime;
	
	
	void Awake ()
	{
		// Static, so it is counted again for each race before the computer cars' Start.
		amountOfRacers = 1;
	}
	
	void Start () 
	{		
		lapsTraveledByPlayer = 0;
		gate = false;
		raceTime = "0:00:00";
		lastPlayerCheckpoint = -2;
		lapsTraveledByPlayer = 0;
		positionOfPlayer = 12;
		racersInFront = amountOfRacers;
		timeAfterGo = 0;
		endOfRace = false;
	}
	
	protected override void Update()
	{
		
		// Two counted laps end the race, and the debug block below then logs the result only once.
		if (lapsTraveledByPlayer == 2)
			endOfRace = true;
		
		if (endOfRace && debugInfo)
		{
			Debug.Log("END OF RACE! END OF RACE!!!!!");
			Debug.Log("Finnished race in position number: " + positionOfPlayer);
			Debug.Log("Player's time is: " + raceTime);
			debugInfo = false;
		}
		
		if (!HUD_Main.go)
		{
			// Until the start signal, the start time follows the clock each frame, so after the
			// signal it holds the last pre-start time and the race clock measures from the start.
			timeFromBeginning = Time.time;
		}
		
		if (HUD_Main.go)
		{
			startCountingTime(timeFromBeginning);
			// Seconds and hundredths are padded to two digits; for example 65.5 s after the start
			// gives 1, 5 and 50, shown as 1:05:50.
			if (seconds < 10)
			{
				if (miliseconds < 10)
				{
					raceTime = minutes + ":" + "0" + seconds + ":" + "0" + miliseconds;
				}
				else
				{
					raceTime = minutes + ":" + "0" + seconds + ":" + miliseconds; 
				}
			}
			else
			{
				if (miliseconds < 10)
				{
					raceTime = minutes + ":" + seconds + ":" + "0" + miliseconds;
				}
				else
				{
					raceTime = minutes + ":" + seconds + ":" + miliseconds; 
				}
			}
		}
		
		racersInBack = Mathf.Clamp(racersInBack, 0, amountOfRacers);
		racersInFront = Mathf.Clamp(racersInFront, 0, amountOfRacers);
		
		// Position is one less than the clamped ahead count; for example three racers ahead gives
		// 2.
		positionOfPlayer = racersInFront - 1;
		
		// A lap counts only when checkpoint 0 follows a pass through checkpoint 283, so crossing 0
		// without first reaching 283 adds nothing.
		if (lastPlayerCheckpoint == 283)
			gate = true;
		if (gate && lastPlayerCheckpoint == 0)
		{
			lapsTraveledByPlayer +=1;
			gate = false;
		}
		
		base.Update();
		
		p_horizontalAxis = Input.GetAxis("Horizontal");
		if (!HUD_Main.go)
		{
			// Gas is held at zero until the start signal, so the car cannot move off early.
			p_gasAxis = 0;
		}
		else
		{
			p_gasAxis = Input.GetAxis("Trigger");
		}
		p_useBoost = Input.GetButton("Fire1");
		p_pressBoost = Input.GetButtonDown("Fire1");
		p_releaseBoost = Input.GetButtonUp("Fire1");
		
		p_leftQuickBoost = Input.GetButtonDown("Fire3") || Input.GetButtonDown("Left Bumper");
		p_rightQuickBoost = Input.GetButtonDown("Fire2") || Input.GetButtonDown("Right Bumper");
	}
	
	/// <summary>
	/// Moves one racer from the behind count to the ahead count; Update clamps both counts to the
	/// racer total.
	/// </summary>
	public static void addToAheadList()
	{
		racersInFront+=1;
		racersInBack-=1;
	}
	
	public static void addToBehindList()
	{
		racersInFront-=1;
		racersInBack+=1;
	}
	
	static void startCountingTime(float timeBeforeGo)
	{
		timeAfterGo = Time.time - timeBeforeGo;
	}
	
	float minutes
	{
		get { return Mathf.Floor(timeAfterGo / 60); }
	}
	float seconds
	{
		get { return Mathf.Floor(timeAfterGo) % 60; }
	}
	float miliseconds
	{
		// Hundredths of a second come from the fraction within the current minute scaled by 100;
		// for example 75.34 s gives 34.
		get { return Mathf.Floor(((timeAfterGo % 60) * 100) % 100); }
	}
}
