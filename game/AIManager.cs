/*
 * Drives an AI racer by filling in the input fields that CarScript reads each frame. Each Update
 * turns the car's sensor flags in CarScript.output into steering and quick-boost requests, writes
 * AIspeedTarget as the gas axis and counts laps from myLastCheckpoint. The public methods
 * rankPosition and changeSpeed set aheadOfPlayer and the speed target from outside. Update reports
 * each change of aheadOfPlayer to PlayerManager.
 */
using UnityEngine;

public class AIManager : InputManager {

    /// <summary>
    /// Stays set between frames, so a car that sits on checkpoint 0 for several frames adds one
    /// lap, not one per frame.
    /// </summary>
    private bool gate;

    private int lapsTraveled;
    private CarScript car;
    public bool agressive;
    public bool escape;

    public int myLastCheckpoint;

    private string myName;

    /// <summary>
    /// Update compares these two to detect a change, then copies the current value into the
    /// previous one at its end.
    /// </summary>
    private bool aheadOfPlayer;
    private bool aheadOfPlayerPrevious;

    /// <summary>
    /// Copied into the gas axis every frame. CarScript multiplies its speed range by the negated
    /// gas axis, so a more negative value gives a higher target speed.
    /// </summary>
    private float AIspeedTarget = -1.1f;

    /// <summary>
    /// Records which side last saw a path hit, and keeps that value while neither side sees one.
    /// </summary>
    private bool onTheRight;

    bool wonder;

    private bool followPath = true;

    // Use this for initialization
    void Start()
    {
        myName = name;
        // The impact triggers search the object's name for "Vehicle" and "AI", so this suffix
        // makes the car react to them.
        name = name + " Vehicle";

        PlayerManager.amountOfRacers++;
    }

    /// <summary>
    /// On the same lap the checkpoint decides. When the checkpoints are equal both tests pass and
    /// the second one wins, so a tie counts as ahead. On different laps the laps can't be equal, so
    /// the result is true exactly when this car has more laps.
    /// </summary>
    public void rankPosition()
    {
        if (lapsTraveled == PlayerManager.lapsTraveledByPlayer)
        {
            if (myLastCheckpoint <= PlayerManager.lastPlayerCheckpoint)
            {
                aheadOfPlayer = false;
            }
            if (myLastCheckpoint >= PlayerManager.lastPlayerCheckpoint)
            {
                aheadOfPlayer = true;
            }
        }
        else
        {
            aheadOfPlayer = false;
            if (lapsTraveled <= PlayerManager.lapsTraveledByPlayer)
            {
                aheadOfPlayer = false;
            }
            if (lapsTraveled >= PlayerManager.lapsTraveledByPlayer)
            {
                aheadOfPlayer = true;
            }            
        }
    }

    public void changeSpeed(int distanceFromPlayer)
    {

        // Clamps the gap to -3..3 before the switch, so every possible value has a case. For
        // example, 5 becomes 3 and gives -1, 0 gives -1.5, and any negative gap gives -1.1.
        if (distanceFromPlayer >= 3) { distanceFromPlayer = 3; }
        if (distanceFromPlayer <= -3) { distanceFromPlayer = -3; }
        
        switch (distanceFromPlayer)
        {
            case 3:
                AIspeedTarget = -1f;                
                break;
            case 2:
                AIspeedTarget = -1f / 3f;                  
                break;
            case 1:
                AIspeedTarget = -1f;                  
                break;
            case 0:
                AIspeedTarget = -1.5f;									                                  
                break;
            case -1:
                AIspeedTarget = -1.1f;                  
                break;
            case -2:
                AIspeedTarget = -1.1f;                  
                break;
            case -3:
                AIspeedTarget = -1.1f;
                break;
        }

    }

    // Update is called once per frame
   protected override void Update()
    {                
        // Only a change since the last frame reaches PlayerManager, so each change of order is
        // reported once.
        if (aheadOfPlayerPrevious != aheadOfPlayer)
        {
            if (!aheadOfPlayer)
            {                
                PlayerManager.addToBehindList();
            }
            else
            {
                PlayerManager.addToAheadList();
            }
        }

        // A lap counts when checkpoint 0 follows checkpoint 284; checkpoint 1 closes the gate.
        if (!gate && myLastCheckpoint == 284)
        {
            gate = true;
        }

        if (gate && myLastCheckpoint == 0)
        {
            lapsTraveled++;
            gate = false;
        }

        if(myLastCheckpoint == 1)
        {
            gate = false;
        }

        // While behind the player the name loses "Vehicle", so ObjectImpactHandler triggers ignore
        // this car. With equal checkpoints the current name is kept.
        if (myLastCheckpoint > PlayerManager.lastPlayerCheckpoint)
        {
            name = "AI bot Vehicle";
        }        
        if (myLastCheckpoint < PlayerManager.lastPlayerCheckpoint)
        {
            name = "AI bot";

        }
        
        #region RCcontrol


        // Looked up every frame, so the object must carry a CarScript.
        car = GetComponent<CarScript>();         

        base.Update();

        // With a vehicle ahead the AI swerves out to the side of the path it is on.
        if (car.output.frontVehicle)
        {
            if (onTheRight) { goRight(); } else { goLeft(); }
        }

        p_gasAxis = AIspeedTarget;


        if (car.output.leftPath)
        {
            onTheRight = true;
        }
        else if (car.output.rightPath)
        {
            onTheRight = false;
        }

        if(car.output.leftPath || car.output.rightPath)
        {
            followPath = true;
        }
        else
        {
            followPath = false;            
        }

        // The right-hand test runs after the left one, so its outcome (steer right, or ease toward
        // straight) overwrites the left one. A path hit on the left only ends the frame easing
        // from -1.2 toward zero.
        if (followPath)
        {
            if (car.output.leftPath || car.output.frontLeftPath)
            {
                goLeft();
            }
            else
            {
                goStraight();
            }

            if (car.output.rightPath || car.output.frontRightPath)
            {
                goRight();
            }
            else
            {
                goStraight();
            }
        }
        else
        {

            // Off the path, walls push the steering away from them. A left or front wall sets 1
            // and a right or front-right wall sets -1; when both fire, the second test wins.
            if (car.output.leftWall || car.output.frontWall) 
            { 
                p_horizontalAxis = 1;
            }
            else
            {
                goStraight();
            }

            if (car.output.rightWall || car.output.frontRightWall) 
            {
                p_horizontalAxis = -1;
            }
            else
            {
                goStraight();
            }

        }

        // Aggressive cars quick-boost toward a neighbour on that side. The escape block runs
        // afterwards and boosts away, so with both flags set its choice stays.
        if (agressive)
        {
            if (car.output.rightVehicle)
            {
                p_rightQuickBoost = true;
            }
            else
            {
                p_rightQuickBoost = false;
            }
            
            if (car.output.leftVehicle)
            {
                p_leftQuickBoost = true;
            }
            else
            {
                p_leftQuickBoost = false;
            }
        }

        if (escape)
        {
            if (car.output.rightVehicle)
            {
                p_leftQuickBoost = true;
            }
            else
            {
                p_leftQuickBoost = false;
            }

            if (car.output.leftVehicle)
            {
                p_rightQuickBoost = true;
            }
            else
            {
                p_rightQuickBoost = false;
            }
        }

        aheadOfPlayerPrevious = aheadOfPlayer;
        #endregion
    }
   
    void goRight()
    {
        p_horizontalAxis = 1.2f;
    }

    void goLeft()
    {
        p_horizontalAxis = -1.2f;
        
    }

    /// <summary>
    /// Closes 1.4 × deltaTime of the remaining gap to zero. At 50 fps that is 2.8 percent per call,
    /// so 1.2 becomes about 1.166.
    /// </summary>
    void goStraight()
    {
        p_horizontalAxis = Mathf.Lerp(p_horizontalAxis, 0, 1.4f * Time.deltaTime);
    }

    public void testFunction()
    {
        
    }
}
