/*
 * Moves a hovering racer and manages its speed, boost kits, quick boosts and status effects.
 * FixedUpdate casts sensor rays into output for the AI, keeps the car on the ground beneath it and
 * sets the rigidbody velocity from speed. Update reads the InputManager on the same object, eases
 * speed toward targetSpeed, and spends or recharges kits and quick-boost charge. Coroutines and
 * Invoke calls end the timed effects. The status bit field, set by collisions and by impact(),
 * slows the car or blocks further hits.
 */
using UnityEngine;
using System.Collections;

public class CarScript : MonoBehaviour {

	#region Settings
	public bool moveAutomatically;
	public float maxSpeed;
	public float minSpeed;
	public float speed;
	private float targetSpeed;
	public float minTurnSpeed = 60.0f;
	public float maxTurnSpeed = 90.0f;
	public float lerpSpeed = 5.0f;
	public float chargeMultiplier = 2.5f;
    /// <summary>
    /// Indexed by counter (0..4), so it needs five entries. Start also reads entries 0, 1, 2 and 4.
    /// </summary>
    public float[] speedPercentages = new float[5];
    /// <summary>
    /// Above this speed, negative gas eases speed with the slow negativeLerp rate instead of the
    /// gas-scaled rate.
    /// </summary>
    public int mach1Speed = 1200;    
    
	public float timeUntilNextKit;
    /// <summary>
    /// Total quick-boost charge. Dividing it by amountOfQuickBoosts gives the cost of one boost.
    /// </summary>
    public float QBrecharcheTime = 10;    
    
    public int amountOfQuickBoosts = 3;
    /// <summary>
    /// Only the x and z of this vector are set by hand; FixedUpdate mirrors them into the other
    /// three wheel positions.
    /// </summary>
    public Vector3 frontLeftWheel = Vector3.one;
    private Vector3 frontRightWheel = Vector3.one;
    private Vector3 backLeftWheel = Vector3.one;
    private Vector3 backRightWheel = Vector3.one;

    private float horizontalAxis;
    private float verticalAxis;		
    public float turnSpeed;

	private Quaternion targetRotation;
	public int currentEXOKIT;
	/// <summary>
	/// The kit level used as the index into speedPercentages. Each kit use raises it, it wraps at
	/// 5, and it resets when boost input stops.
	/// </summary>
	private int counter;

	public float baseAccelerated;
	public float kit1Boost;
	public float kit2Boost;
	public float maxBoost;
   
    /// <summary>
    /// Blocks a second kit use until consumeKit has finished its wait.
    /// </summary>
    private bool receiveButtonInput = true;
    
    private float speedPercentage;
  
    public ParticleSystem chargeUp;
	public ParticleSystem leftWheelDashPuffParticle;
	public ParticleSystem rightWheelDashPuffParticle;
    public ParticleSystem flameJet1;
    public ParticleSystem flameJet2;
    public ParticleSystem flameJet3;
    public ParticleSystem sparkJet;

    public ParticleSystem impactPiece01;
    public ParticleSystem impactPiece02;
    public ParticleSystem impactPiece03;
    public ParticleSystem impactPiece04;
    public ParticleSystem leftSparks;
    public ParticleSystem rightSparks;

	public bool timeIsSlowed;
	public bool isBoosting;
    public bool noGround;

    public LayerMask groundMask;

	public bool ralvaviaMode;

	private bool leftBumperEnabled;
	private bool rightBumperEnabled;
	private bool useBumper = true;
    public float quickBoostCoolDown = 5.0f;
    public float quickBoostChunk;

    public float EXOKITcoolDown;
  
    /// <summary>
    /// Range of the forward sensor rays. The diagonal rays reach 0.9 of it and the side rays 0.8.
    /// </summary>
    public float antennaeLength = 70f;
   	
    /// <summary>
    /// Bit field indexed by Effects: Slowed is 1, Immune is 2 and Scrape is 4.
    /// </summary>
    public int status;

    private enum Effects{
        Slowed = 0,
        Immune = 1,
        Scrape = 2

    }

    private float scrapetime;
    public float scrapeLeft;
    public float scrapeRight;

    /// <summary>
    /// Filled by FixedUpdate for the AI. Each flag is true when the ray in that direction hit the
    /// layer named by its suffix during the last physics step.
    /// </summary>
    [System.Serializable]
    public class Output
    {
        public bool test1;

        public bool frontWall;
        public bool frontLeftWall;
        public bool frontRightWall;
        public bool leftWall;
        public bool rightWall;

        public bool frontObstacle;
        public bool frontLeftObstacle;
        public bool frontRightObstacle;
        public bool leftObstacle;
        public bool rightObstacle;

        public bool frontVehicle;
        public bool frontLeftVehicle;
        public bool frontRightVehicle;
        public bool leftVehicle;
        public bool rightVehicle;

        public bool frontPath;
        public bool frontLeftPath;
        public bool frontRightPath;
        public bool leftPath;
        public bool rightPath;
    }

    [HideInInspector]
    public Output output;

	#endregion

	#region Usual Functions

	void Start (){
		// Each level adds the full speed range to its entry. For example, min 100, max 500 and an
		// entry of 50 give 450.
		baseAccelerated = speedPercentages[0] + (maxSpeed - minSpeed);
		kit1Boost = speedPercentages[1] + (maxSpeed - minSpeed);
		kit2Boost = speedPercentages[2] + (maxSpeed - minSpeed);
		maxBoost = speedPercentages[4] + (maxSpeed - minSpeed);

        flameJet1.renderer.enabled = false;
        flameJet2.renderer.enabled = false;
        flameJet3.renderer.enabled = false;
        sparkJet.renderer.enabled = false;		
	}

    void FixedUpdate()
    {
        // The ground ray is only two units long, so a car more than two units above the surface
        // counts as airborne.
        float rayDistance = 2.0f;
       
        RaycastHit hit;
        RaycastHit hit2;
        RaycastHit hit3;
        RaycastHit hit4;
        RaycastHit hit5;

        // Diagonal rays at 45 degrees, between forward and each side.
        Vector3 frontL = Vector3.Normalize(transform.forward + -transform.right);
        Vector3 frontR = Vector3.Normalize(transform.forward + transform.right);
        
        // Layers 9 to 12 feed the vehicle, wall, obstacle and path flags, in that order. With the
        // default length of 70 the rays reach 70 forward, 63 diagonally and 56 sideways.
        output.frontVehicle = Physics.Raycast(transform.position, transform.forward, out hit, antennaeLength, 1 << 9);
        output.frontLeftVehicle = Physics.Raycast(transform.position, frontL, out hit4, antennaeLength * 0.9f, 1 << 9);
        output.frontRightVehicle = Physics.Raycast(transform.position, frontR, out hit5, antennaeLength * 0.9f, 1 << 9);
        output.leftVehicle = Physics.Raycast(transform.position, -transform.right, out hit2, antennaeLength * 0.8f, 1 << 9);
        output.rightVehicle = Physics.Raycast(transform.position, transform.right, out hit3, antennaeLength * 0.8f, 1 << 9);


        output.frontWall = Physics.Raycast(transform.position, transform.forward, out hit, antennaeLength, 1 << 10);
        output.frontLeftWall = Physics.Raycast(transform.position, frontL, out hit4, antennaeLength * 0.9f, 1 << 10);
        output.frontRightWall = Physics.Raycast(transform.position, frontR, out hit5, antennaeLength * 0.9f, 1 << 10);
        output.leftWall = Physics.Raycast(transform.position, -transform.right, out hit2, antennaeLength * 0.8f, 1 << 10);
        output.rightWall = Physics.Raycast(transform.position, transform.right, out hit3, antennaeLength * 0.8f, 1 << 10);


        output.frontObstacle = Physics.Raycast(transform.position, transform.forward, out hit, antennaeLength, 1 << 11);
        output.frontLeftObstacle = Physics.Raycast(transform.position, frontL, out hit4, antennaeLength * 0.9f, 1 << 11);
        output.frontRightObstacle = Physics.Raycast(transform.position, frontR, out hit5, antennaeLength * 0.9f, 1 << 11);
        output.leftObstacle = Physics.Raycast(transform.position, -transform.right, out hit2, antennaeLength * 0.8f, 1 << 11);
        output.rightObstacle = Physics.Raycast(transform.position, transform.right, out hit3, antennaeLength * 0.8f, 1 << 11);

        output.frontPath = Physics.Raycast(transform.position, transform.forward, out hit, antennaeLength, 1 << 12);
        output.frontLeftPath = Physics.Raycast(transform.position, frontL, out hit4, antennaeLength * 0.9f, 1 << 12);
        output.frontRightPath = Physics.Raycast(transform.position, frontR, out hit5, antennaeLength * 0.9f, 1 << 12);
        output.leftPath = Physics.Raycast(transform.position, -transform.right, out hit2, antennaeLength * 0.8f, 1 << 12);
        output.rightPath = Physics.Raycast(transform.position, transform.right, out hit3, antennaeLength * 0.8f, 1 << 12);

        // Each group reuses the same hit variables, so these lines show only the last group cast,
        // the path rays.
        Debug.DrawLine(transform.position, hit.point, Color.red);
        Debug.DrawLine(transform.position, hit4.point, Color.blue);
        Debug.DrawLine(transform.position, hit5.point, Color.blue);
        Debug.DrawLine(transform.position, hit2.point, Color.red);
        Debug.DrawLine(transform.position, hit3.point, Color.red);

        // Mirrors frontLeftWheel across the car's axes. For example, x 1 and z 2 give front right
        // (-1, 2), back left (-1, -2) and back right (1, -2).
        frontRightWheel.x = -frontLeftWheel.x;
        frontRightWheel.z = frontLeftWheel.z;
        backLeftWheel.x = -frontLeftWheel.x;
        backLeftWheel.z = -frontLeftWheel.z;
        backRightWheel.x = -frontRightWheel.x;
        backRightWheel.z = -frontLeftWheel.z;

        RaycastHit[] rampHit = Physics.RaycastAll(transform.position, -transform.up, rayDistance, groundMask);

        Vector3 groundHitPoint = new Vector3(0f, 0f, 0f);
        Vector3 groundNormal = new Vector3(0f, 0f, 0f);

        // Scrape lasts until the time stamped by OnCollisionStay has passed, so it ends half a
        // second after the last wall contact.
        if (CheckStatus((int)Effects.Scrape) && scrapetime < Time.timeSinceLevelLoad) { ClearStatus((int)Effects.Scrape); }
            
        if (rampHit.Length > 0)
        {
            noGround = false;

                groundHitPoint = rampHit[0].point;

                groundNormal = rampHit[0].normal;

            // Holds the car one unit off the surface along its normal, so it hovers instead of
            // resting on the collider.
            transform.position = groundHitPoint + groundNormal;

            Debug.DrawLine(transform.position, groundHitPoint, Color.blue);

            // Forward is rebuilt perpendicular to the ground normal while the current right is
            // kept, so the car pitches and rolls with the slope without changing heading. While
            // boosting it aligns eight times faster.
            Vector3 crossProduct = Vector3.Cross(transform.right, groundNormal);
            Quaternion rampRotation = Quaternion.LookRotation(crossProduct, groundNormal);
            Quaternion currentRotation = transform.rotation;

            if (isBoosting)
            {
                transform.rotation = Quaternion.Lerp(currentRotation, rampRotation, lerpSpeed * 8 * Time.deltaTime);
            }
            else
            {
                transform.rotation = Quaternion.Lerp(currentRotation, rampRotation, lerpSpeed * Time.deltaTime);
            }

            Debug.DrawRay(transform.position, transform.forward * 5, Color.red);
            // Turning slows as speed nears maxBoost, and Lerp clamps the fraction. With the
            // defaults, half of maxBoost gives 75 degrees per second, and anything from maxBoost
            // up gives 60.
            speedPercentage = speed / maxBoost;

            turnSpeed = Mathf.Lerp(maxTurnSpeed, minTurnSpeed, speedPercentage);

            transform.Rotate(transform.up, horizontalAxis * Time.deltaTime * turnSpeed, Space.World);

            // Wheel puffs show while the steering is at full lock (the AI's ±1.2 counts) or while
            // the quick boost on that side is active.
            if (horizontalAxis >= 1 || rightBumperEnabled)
            {
                    rightWheelDashPuffParticle.enableEmission = true;                    
            }
            else
            {
                    rightWheelDashPuffParticle.enableEmission = false;                                  
            }

            if (horizontalAxis <= -1 || leftBumperEnabled)
            {
                leftWheelDashPuffParticle.enableEmission = true;                    
            }
            else
            {
                    leftWheelDashPuffParticle.enableEmission = false;                   
            }               

            // Automatic mode drives at speed × 8 × deltaTime along forward, whatever the gas.
            // Slowed eases speed toward three quarters and Scrape toward 95 percent each step, and
            // this compounds while the status lasts.
            if (moveAutomatically)
            {
                rigidbody.velocity = transform.forward * speed * 8 * Time.deltaTime;

                if (CheckStatus((int)Effects.Slowed))
                {                    
                    speed = Mathf.Lerp(speed, speed * 0.75f, 4 * Time.deltaTime);
                }
                if (CheckStatus((int)Effects.Scrape))
                {
                    speed = Mathf.Lerp(speed, speed * 0.95f, 2 * Time.deltaTime);
                }

            }
            else
            {
                // Manual mode scales the same velocity by the Vertical axis. Slowed halves the
                // velocity for this step only and leaves speed unchanged.
                rigidbody.velocity = transform.forward * speed * 8 * Input.GetAxis("Vertical") * Time.deltaTime;
                if (CheckStatus((int)Effects.Slowed)) //if the vehicle has speed decreased, then set the velocity to the half of it
                {		 
                    rigidbody.velocity = rigidbody.velocity * 0.5f;
                }
            }

            // A quick boost adds sideways velocity on top of the forward velocity for each step
            // its flag stays set, which useQuickBoost limits to 0.15 seconds.
            if (leftBumperEnabled)
            {
                rigidbody.velocity += -transform.right * speed * 12 * Time.deltaTime;
            }

            if (rightBumperEnabled)
            {
                rigidbody.velocity += transform.right * speed * 12 * Time.deltaTime;
            }
        
        }
        else
        {
            // In the air only the roll angle eases back toward zero; velocity is not written here.
            noGround = true;
            Debug.DrawRay(transform.position, -transform.up * rayDistance, Color.white);

            Vector3 directionAngles = transform.localEulerAngles;

            directionAngles.z = Mathf.Lerp(directionAngles.z, 0f, Time.deltaTime * 2);

            transform.localEulerAngles = directionAngles;
        }
    }

	void Update (){

        // Reads whichever InputManager is on this object each frame, including an AIManager.
        InputManager im = gameObject.GetComponent<InputManager>();
        horizontalAxis = im.horizontalAxis;
       //Consts for which the speed lerps into place in varying speeds
		float speedAutoAccel = 0.75f;
		float deactAccelLerp = speedAutoAccel * 0.2f;
		float negativeLerp = speedAutoAccel * 0.125f;
		float negativeAccelLerp = -im.gasAxis * (speedAutoAccel * 0.5f);
		float positiveAccelLerp = im.gasAxis  * (speedAutoAccel * 3.5f);


		currentEXOKIT = Mathf.Clamp(currentEXOKIT, 0 , 4);

		// targetSpeed is computed at the end of Update, so this step and the easing below use last
		// frame's value.
		if(targetSpeed <= minSpeed) 
        {
            targetSpeed = minSpeed;
		}

        //SPEED LOGIC!!!
        if (im.gasAxis < 0 && speed < mach1Speed)
        {
            speed = Mathf.Lerp(speed, targetSpeed, negativeAccelLerp * Time.deltaTime);
        }
        else if (im.gasAxis < 0 && speed > mach1Speed && !isBoosting)
        {
            speed = Mathf.Lerp(speed, targetSpeed, negativeLerp * Time.deltaTime);
        }
        else if (im.gasAxis > 0)
        {
            speed = Mathf.Lerp(speed, targetSpeed, positiveAccelLerp * Time.deltaTime);
        }
        else if (speed > baseAccelerated + 1.0f)
        {
            speed = Mathf.Lerp(speed, targetSpeed, speedAutoAccel * Time.deltaTime);
        }
        else
        {
            speed = Mathf.Lerp(speed, targetSpeed, deactAccelLerp * Time.deltaTime);
        }

        // Any steering bleeds speed toward minSpeed, at |axis| × deltaTime / 16 per frame.
        if (horizontalAxis > 0 || horizontalAxis < 0)
        {
            speed = Mathf.Lerp(speed, minSpeed, Mathf.Abs(horizontalAxis) * (Time.deltaTime/16));
        }

        // The defaults, 10 / 3, give a chunk of about 3.33 seconds of charge per quick boost.
        quickBoostChunk = QBrecharcheTime / amountOfQuickBoosts;

        //KIT BOOSTS
        if (receiveButtonInput && currentEXOKIT >= 1 && currentEXOKIT <= 4 && im.useBoost)
        {
            receiveButtonInput = false;
            isBoosting = true;
            StartCoroutine(consumeKit(3.0f));
            // Each use raises the speed level; the fifth use wraps back to 0.
            counter++;
            if (counter == 5) { counter = 0; }
            
            // On the press frame, time and physics steps run at a quarter speed for the charge-up
            // effect. Invoke counts scaled time, so NormalSpeed runs after about one real second
            // and restores time and the flames.
            if (im.pressBoost)
            {
                timeIsSlowed = true;
                Time.timeScale /= 4;
                Time.fixedDeltaTime /= 4;
                chargeUp.playbackSpeed = 6;
                chargeUp.Play();
                Invoke("NormalSpeed", 0.25f);
            }
            else
            {
                flameJet1.renderer.enabled = true;
                flameJet2.renderer.enabled = true;
                flameJet3.renderer.enabled = true;
                sparkJet.renderer.enabled = true;     
            }
        }
        //RESET KIT COUNTER
        if (!im.useBoost || currentEXOKIT == 0 )
		{
			counter = 0;
            
			flameJet1.renderer.enabled = false;
			flameJet2.renderer.enabled = false;
			flameJet3.renderer.enabled = false;
            sparkJet.renderer.enabled = false;
            isBoosting = false;	
		}
        else if(isBoosting)
        {
            EXOKITcoolDown = 0;
        }
      
		//GET KITS

		if(noGround && HUD_Main.go)
        {
			EXOKITcoolDown += Time.deltaTime * chargeMultiplier;
		}
        else if (noGround && !HUD_Main.go)
        {
			EXOKITcoolDown += Time.deltaTime * 0.01f;
		}
        else
        {
			EXOKITcoolDown += Time.deltaTime;
		}

		// The clamp makes the exact equality below reachable: with timeUntilNextKit 5, a value of
		// 5.02 is clamped to 5 and a kit is added. A full stock of four holds the charge at zero.
		EXOKITcoolDown = Mathf.Clamp(EXOKITcoolDown, 0, timeUntilNextKit);

		if(currentEXOKIT == 4 )  { EXOKITcoolDown = 0; }

		if(EXOKITcoolDown == timeUntilNextKit && !isBoosting) 
		{  
			currentEXOKIT++; 
			
			EXOKITcoolDown = 0; 			
		}


		//SET TARGET SPEED BASED IN THE MULTIPLIER, based in the EXOKITS
		targetSpeed = speedPercentages[counter] + (maxSpeed - minSpeed) * -im.gasAxis;


        //QUICK BOOSTS
        quickBoostCoolDown += Time.deltaTime;
		quickBoostCoolDown = Mathf.Clamp(quickBoostCoolDown, 0 , QBrecharcheTime);  

		if(useBumper && quickBoostCoolDown >= quickBoostChunk)
		{
            if (im.leftQuickBoost)
            {
                useBumper = false;
                leftBumperEnabled = true;
                StartCoroutine(useQuickBoost("left"));
				quickBoostCoolDown -= quickBoostChunk;                        
            }   
            if(im.rightQuickBoost)
            {
                useBumper = false;
				rightBumperEnabled = true;
                StartCoroutine(useQuickBoost("right"));
				quickBoostCoolDown -= quickBoostChunk;
			}
		}        

        // Wall contact sets the scrape indicators to 1; they fade toward zero with a factor of 12
        // × deltaTime.
        scrapeRight = Mathf.Lerp(scrapeRight, 0f, Time.deltaTime * 12);
        scrapeLeft = Mathf.Lerp(scrapeLeft, 0f, Time.deltaTime * 12);        
	}
   

	#endregion

	#region Functions

	/// <summary>
	/// After 0.15 seconds, clears that side's bumper flag and allows quick boosts again.
	/// </summary>
	IEnumerator useQuickBoost(string direction)
	{
		yield return new WaitForSeconds(0.15f);

        if (direction == "right") { rightBumperEnabled = false; }
        if (direction == "left") { leftBumperEnabled = false; }

		useBumper = true;
	}

	
	/// <summary>
	/// Waits t seconds, then takes one kit and lets the next kit use through.
	/// </summary>
	IEnumerator consumeKit(float t)
	{
		yield return new WaitForSeconds(t);
		
		currentEXOKIT--;
		
		receiveButtonInput = true;
	}

	/// <summary>
	/// Undoes the quarter-speed time set on a boost press, then shows the flame jets.
	/// </summary>
	void NormalSpeed()
	{
			timeIsSlowed = false;
			Time.timeScale *= 4;
			Time.fixedDeltaTime *= 4;
        
			flameJet1.renderer.enabled = true;
			flameJet2.renderer.enabled = true;
			flameJet3.renderer.enabled = true;
            sparkJet.renderer.enabled = true;
	}

	void Slerpee(Quaternion from, Quaternion to, float t)
	{
		Quaternion.Slerp(from, to, t);
	}

	//DEBUG LABELS
	void OnGUI(){

		// Debug readout of speed, kit count and the player's position, shown only in this mode.
		if(ralvaviaMode)
        {
            GUI.Label(new Rect(10,10,100,400), "Speed: " + speed);
			GUI.Label(new Rect(10,50,100,400), "Using kit # " + currentEXOKIT);
			GUI.Label(new Rect(10,100,100,400), "Position: " + PlayerManager.positionOfPlayer);	
		}
	}

    /// <summary>
    /// Wall contact on layer 10 keeps the Scrape status alive for half a second. Only a car whose
    /// name contains "VehicleHandler" also gets side sparks. The side is the one whose point, one
    /// unit left or right of the centre, is nearer the first contact; an exact tie plays neither.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.layer == 10)
        {
            if (gameObject.name.Contains("VehicleHandler"))
            {

                ContactPoint contact = collision.contacts[0]; // or you could iterate through all the contact points.
                Vector3 sidePoint = contact.point;

                Vector3 frontL = transform.position - transform.right;
                Vector3 frontR = transform.position + transform.right;


                if (Vector3.Distance(sidePoint, frontL) > Vector3.Distance(sidePoint, frontR))
                {
                    scrapeRight = 1;
                    rightSparks.Play();
                }
                else if (Vector3.Distance(sidePoint, frontL) < Vector3.Distance(sidePoint, frontR))
                {
                    scrapeLeft = 1;
                    leftSparks.Play();
                }
            }


            scrapetime = Time.timeSinceLevelLoad + 0.5f;
            SetStatus((int)Effects.Scrape);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        // Stops both spark effects when a car with "VehicleHandler" in its name leaves a wall.
        if (collision.gameObject.layer == 10 && gameObject.name.Contains("VehicleHandler"))
        {
            rightSparks.Stop();
            leftSparks.Stop();
        }
    }

    /// <summary>
    /// Called by impact triggers through SendMessage. A hit while neither Slowed nor Immune costs
    /// half a kit interval of charge, which can go below zero until Update clamps it. It then
    /// spends a kit for one second of immunity, or slows the car for two seconds if there are no
    /// kits. The debris particles play on every call.
    /// </summary>
    public void impact()
    {
        if (!CheckStatus((int)Effects.Slowed) && !CheckStatus((int)Effects.Immune))
        {
            EXOKITcoolDown = EXOKITcoolDown - timeUntilNextKit / 2;

            if (currentEXOKIT > 0)
            {
                currentEXOKIT = currentEXOKIT - 1;
                SetStatus((int)Effects.Immune);
                Invoke("ClearStatusImmune", 1);
            }
            else
            {

                SetStatus((int)Effects.Slowed);
                Invoke("ClearStatusSlowed", 2);
            }
        }

        impactPiece01.Play();
        impactPiece02.Play();
        impactPiece03.Play();
        impactPiece04.Play();

    }

    void ClearStatusSlowed()
    {
        ClearStatus((int)Effects.Slowed);
    }

    void ClearStatusImmune()
    {
        ClearStatus((int)Effects.Immune);
    }

    /// <summary>
    /// Sets the bit for an Effects index; for example, Scrape (2) ORs in 4.
    /// </summary>
    void SetStatus(int position)
    {
        status |= 1 << position;
    }

    void ClearStatus(int position)
    {
        status &= ~(1 << position);
    }

    /// <summary>
    /// Clears every effect at once and logs the bit field before clearing it.
    /// </summary>
    void ClearStatus()
    {
        Debug.Log("Removing all status effects: " + status);
        status = 0;
    }

    public bool CheckStatus(int position)
    {
        return (status & (1 << position)) != 0;
    }

	#endregion
}
