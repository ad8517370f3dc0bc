/*
 * Drives the race HUD every frame. It reads speed, place, laps, race time, boost thresholds and
 * boost-kit state by name from the car's CarScript and PlayerManager components, and plays sounds
 * through an AudioHandler component. Start hides the countdown and schedules First one second
 * later. First, Second, Third and Race each show one countdown material and play a clip, and
 * Update fades and shrinks the sign before calling the next step, so the chain only runs in that
 * order. Race sets the static go flag, which Awake clears. Update also tilts the HUD with
 * horizontal input, handles pause, scene changes and quitting, and latches the result screen once
 * endOfRace turns true.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HUD_Main : MonoBehaviour
{
    /// <summary>
    /// The car object whose CarScript and PlayerManager components Update queries by name every
    /// frame. Every driving value shown here (speed, place, laps, race time, speed thresholds and
    /// kit state) comes from it.
    /// </summary>
    public GameObject car;
    /// <summary>
    /// Holds the AudioHandler whose gearShiftSource, cheerSource and raceEndSource players and
    /// raceStartAndEnd clip list are reached by name. Clips 0 and 1 serve the countdown and start,
    /// and clips 2 and 3 serve the race end.
    /// </summary>
    public GameObject audioSource;
    public GameObject listener;
    public GameObject speedometerText;
    public GameObject positionText;
    public GameObject lapText;
    public GameObject timeText;
    /// <summary>
    /// One renderer reused for every countdown step. First, Second, Third and Race swap its shared
    /// material, and Update fades the alpha of its _TintColor and shrinks its scale toward 0.25.
    /// </summary>
    public Transform countdown;
    /// <summary>
    /// Shared by the pause screen and the result screen. Start gives it pauseMaterial, and Update
    /// swaps in raceEndMenu once the race has ended.
    /// </summary>
    public Transform pauseMenu;
    /// <summary>
    /// Kept on layer 0 from Start until Race moves it to layer 8. That layer switch is the only
    /// thing this class does to it.
    /// </summary>
    public GameObject startGround;
    public Material pauseMaterial;
    public Material raceEndMenu;
    public GameObject raceEndPosition;
    public GameObject raceEndComment;
    public GameObject raceEndTime;
    /// <summary>
    /// Countdown phase flags. In the step sequence this code runs, at most one of them is set at a
    /// time. Update checks them in order, and when a step's fade finishes it clears that flag and
    /// calls the next step.
    /// </summary>
    private bool count1;
    private bool count2;
    private bool count3;
    /// <summary>
    /// Static, so it is shared by every HUD_Main and keeps its value across scene loads. Race sets
    /// it true and Awake sets it false, and other code can read it as HUD_Main.go.
    /// </summary>
    [NonSerialized]
    public static bool go;
    /// <summary>
    /// Alpha written into the countdown's _TintColor. Each step starts at 0.5 and ends on the frame
    /// Update has faded it below 0.001.
    /// </summary>
    private float countdownAlpha;
    private bool isPaused;
    /// <summary>
    /// Latch that makes Update compute the result, including its sound and the copied time, on one
    /// frame only. This class sets it true and never clears it.
    /// </summary>
    private bool raceEndCap;
    private string comment;
    private int racePositionEnd;
    private string racePositionEndString;
    private string raceTimeEnd;
    /// <summary>
    /// Step materials in display order: First shows count3Mat, Second count2Mat, Third count1Mat
    /// and Race countGoMat.
    /// </summary>
    public Material count1Mat;
    public Material count2Mat;
    public Material count3Mat;
    public Material countGoMat;
    /// <summary>
    /// The HUD tilts toward Horizontal input times zAngle degrees, and zDampTime scales the
    /// smoothing time used in Update.
    /// </summary>
    public float zDampTime;
    public float zAngle;
    private float minScale;
    private float maxScale;
    /// <summary>
    /// Angular speed that Mathf.SmoothDampAngle carries from frame to frame. It is passed by ref
    /// and must persist between calls, so it lives in a field.
    /// </summary>
    private float velocity;
    /// <summary>
    /// True means no blink loop should run. BlinkRed and BlinkWhite only act and reschedule each
    /// other while it is false. Update sets it false to start blinking and true to stop.
    /// </summary>
    private bool startBlinking;
    /// <summary>
    /// Charge materials show a kit filling up through their _Cutoff value. The matching complete
    /// materials show a finished kit tinted with redHalf.
    /// </summary>
    public Material kit1ChargeMaterial;
    public Material kit2ChargeMaterial;
    public Material kit3ChargeMaterial;
    public Material kit4ChargeMaterial;
    public Material kit1CompleteMaterial;
    public Material kit2CompleteMaterial;
    public Material kit3CompleteMaterial;
    public Material kit4CompleteMaterial;
    public object maxBoostedSpeed;
    /// <summary>
    /// Half-transparent red applied as _TintColor to the material of each finished kit.
    /// </summary>
    private Color redHalf;
    /// <summary>
    /// Typed as object, so every access to these indicators in Update is resolved by name at run
    /// time. Start fills them with GameObject.Find, which gives null when no object has that name.
    /// </summary>
    private object kit1Charge;
    private object kit2Charge;
    private object kit3Charge;
    private object kit4Charge;

    /// <summary>
    /// Sets the defaults. The "99th" and "NO DATA" texts reach the result screen only if the final
    /// place matches none of the branches in Update. Of the shown checks, only a negative place
    /// does that.
    /// </summary>
    public HUD_Main()
    {
        this.countdownAlpha = 0.5f;
        this.comment = "NO DATA";
        this.racePositionEndString = "99th";
        this.raceTimeEnd = "0:00:00";
        this.zDampTime = 0.5f;
        this.zAngle = 10f;
        this.minScale = 0.325f;
        this.maxScale = 1.025f;
        this.startBlinking = true;
        this.redHalf = new Color(1f, 0f, 0f, 0.5f);
    }

    /// <summary>
    /// Awake runs before the Start of objects loaded with the scene. So the static go flag is false
    /// again after a scene reload before the new countdown starts.
    /// </summary>
    public virtual void Awake()
    {
        go = false;
    }

    /// <summary>
    /// One half of a two-method blink loop. It sets the speedometer text red and schedules
    /// BlinkWhite 0.1 s later, which schedules BlinkRed again, giving a 0.2 s red-white cycle. The
    /// loop ends at the first call that finds startBlinking true. Invoke runs on scaled time, so
    /// the loop stalls while Time.timeScale is 0.
    /// </summary>
    public virtual void BlinkRed()
    {
        if (!this.startBlinking)
        {
            this.speedometerText.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
            this.Invoke("BlinkWhite", 0.1f);
        }
    }

    /// <summary>
    /// Mirror of BlinkRed: it turns the text white and hands control back after 0.1 s, as long as
    /// startBlinking is still false.
    /// </summary>
    public virtual void BlinkWhite()
    {
        if (!this.startBlinking)
        {
            this.speedometerText.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.white);
            this.Invoke("BlinkRed", 0.1f);
        }
    }

    /// <summary>
    /// First countdown step, scheduled from Start. It shows count3Mat without resetting the scale,
    /// so the sign starts at whatever scale the scene gives it. It then plays clip 0 on
    /// gearShiftSource at half volume. Setting count1 makes Update fade this step and then call
    /// Second.
    /// </summary>
    public virtual void First()
    {
        this.countdown.renderer.sharedMaterial = this.count3Mat;
        this.countdown.renderer.enabled = true;
        // AudioHandler and its members are looked up by name at run time. A renamed member there
        // shows up only as a run-time error, not at compile time.
        RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(this.audioSource.GetComponent("AudioHandler"), "gearShiftSource"), "volume", 0.5f);
        UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.audioSource.GetComponent("AudioHandler"), "gearShiftSource"), "PlayOneShot",
                                    new object[] {RuntimeServices.GetSlice(this.audioSource.GetComponent("AudioHandler"), "raceStartAndEnd", new object[] {0})},
                                    typeof (MonoBehaviour));
        this.count1 = true;
    }

    /// <summary>
    /// Final countdown step, called by Update when count3's fade ends. It shows countGoMat at half
    /// scale, moves startGround to layer 8, plays clip 1 on cheerSource at 0.75 volume and sets go.
    /// After that, Update fades the sign at half the earlier rate.
    /// </summary>
    public virtual void Race()
    {
        this.countdown.renderer.sharedMaterial = this.countGoMat;
        // Vector3 is a value type, so localScale is copied, edited and assigned back. Doing x and
        // y in two round trips ends with both set to 0.5, as one would.
        Vector3 scale = this.countdown.localScale;
        scale.x = 0.5f;
        this.countdown.localScale = scale;
        scale = this.countdown.localScale;
        scale.y = 0.5f;
        this.countdown.localScale = scale;
        this.countdown.renderer.enabled = true;
        this.startGround.layer = 8;
        RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(this.audioSource.GetComponent("AudioHandler"), "cheerSource"), "volume", 0.75f);
        UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.audioSource.GetComponent("AudioHandler"), "cheerSource"), "PlayOneShot",
                                    new object[] {RuntimeServices.GetSlice(this.audioSource.GetComponent("AudioHandler"), "raceStartAndEnd", new object[] {1})},
                                    typeof (MonoBehaviour));
        go = true;
    }

    /// <summary>
    /// Called by Update when count1's fade ends. It resets the sign to 0.5 scale, because the
    /// previous fade shrank it toward 0.25. It then shows count2Mat, plays clip 0 on cheerSource at
    /// half volume and sets count2 for the next fade.
    /// </summary>
    public virtual void Second()
    {
        this.countdown.renderer.sharedMaterial = this.count2Mat;
        Vector3 scale = this.countdown.localScale;
        scale.x = 0.5f;
        this.countdown.localScale = scale;
        scale = this.countdown.localScale;
        scale.y = 0.5f;
        this.countdown.localScale = scale;
        this.countdown.renderer.enabled = true;
        RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(this.audioSource.GetComponent("AudioHandler"), "cheerSource"), "volume", 0.5f);
        UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.audioSource.GetComponent("AudioHandler"), "cheerSource"), "PlayOneShot",
                                    new object[] {RuntimeServices.GetSlice(this.audioSource.GetComponent("AudioHandler"), "raceStartAndEnd", new object[] {0})},
                                    typeof (MonoBehaviour));
        this.count2 = true;
    }

    /// <summary>
    /// Resets the HUD for a new race. It hides the pause menu, the result texts and the countdown,
    /// turns the result texts white, puts startGround on layer 0 and schedules First. All four kit
    /// indicator objects must exist under these names, because Update reads their renderers every
    /// frame.
    /// </summary>
    public virtual void Start()
    {
        this.maxBoostedSpeed = UnityRuntimeServices.GetProperty(this.car.GetComponent("CarScript"), "maxBoost");
        this.kit1Charge = GameObject.Find("Kit_1_Charging");
        this.kit2Charge = GameObject.Find("Kit_2_Charging");
        this.kit3Charge = GameObject.Find("Kit_3_Charging");
        this.kit4Charge = GameObject.Find("Kit_4_Charging");
        this.pauseMenu.renderer.enabled = false;
        this.pauseMenu.renderer.sharedMaterial = this.pauseMaterial;
        // The result text starts white. Update turns it red for place index 3 and above, which is
        // 4th place or worse.
        this.raceEndPosition.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.white);
        this.raceEndComment.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.white);
        this.raceEndPosition.renderer.enabled = false;
        this.raceEndComment.renderer.enabled = false;
        this.raceEndTime.renderer.enabled = false;
        this.startGround.layer = 0;
        this.countdown.renderer.enabled = false;
        // This is the only entry into the countdown chain; every later step is started from Update
        // when the previous fade ends. The one-second delay is in scaled time.
        this.Invoke("First", 1);
    }

    /// <summary>
    /// Works like Second, but with count1Mat. It sets count3, so the next finished fade calls Race.
    /// </summary>
    public virtual void Third()
    {
        this.countdown.renderer.sharedMaterial = this.count1Mat;
        Vector3 scale = this.countdown.localScale;
        scale.x = 0.5f;
        this.countdown.localScale = scale;
        scale = this.countdown.localScale;
        scale.y = 0.5f;
        this.countdown.localScale = scale;
        this.countdown.renderer.enabled = true;
        RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(this.audioSource.GetComponent("AudioHandler"), "cheerSource"), "volume", 0.5f);
        UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.audioSource.GetComponent("AudioHandler"), "cheerSource"), "PlayOneShot",
                                    new object[] {RuntimeServices.GetSlice(this.audioSource.GetComponent("AudioHandler"), "raceStartAndEnd", new object[] {0})},
                                    typeof (MonoBehaviour));
        this.count3 = true;
    }

    /// <summary>
    /// Runs every frame even while paused, because Time.timeScale does not stop Update; only
    /// deltaTime-based motion and Invoke timers freeze. Order matters here. endOfRace is read once
    /// at the top and used by every later section, and the result latch is set only after the time
    /// display has been chosen.
    /// </summary>
    public virtual void Update()
    {
        // Tilts the HUD around z toward Horizontal times zAngle; full right input gives 10
        // degrees. The smoothing time is zDampTime times deltaTime, about 0.008 s at 60 fps, so
        // the angle covers most of the remaining gap each frame. SmoothDampAngle handles the wrap
        // where -10 degrees reads back as 350. While paused, deltaTime is 0 and the angle stays
        // put.
        float targetZ = Mathf.SmoothDampAngle(this.transform.localEulerAngles.z,
                                              Input.GetAxis("Horizontal")*this.zAngle,
                                              ref this.velocity, this.zDampTime*Time.deltaTime);
        Vector3 angles = this.transform.localEulerAngles;
        angles.z = targetZ;
        this.transform.localEulerAngles = angles;
        // Read once per frame and reused below. speed stays a boxed object, so later comparisons
        // against it go through the runtime's operator lookup.
        object speed = UnityRuntimeServices.GetProperty(this.car.GetComponent("CarScript"), "speed");
        bool endOfRace = RuntimeServices.UnboxBoolean(
            UnityRuntimeServices.GetProperty(this.car.GetComponent("PlayerManager"), "endOfRace"));
        object positionOfPlayer = UnityRuntimeServices.GetProperty(this.car.GetComponent("PlayerManager"),
                                                                   "positionOfPlayer");
        object lapsTraveled = UnityRuntimeServices.GetProperty(this.car.GetComponent("PlayerManager"),
                                                               "lapsTraveledByPlayer");
        // While the race runs, the live race time is shown. Once the result screen has copied it,
        // the frozen copy is shown, so the display stops even if raceTime keeps counting.
        if (!endOfRace || !this.raceEndCap)
        {
            this.timeText.GetComponent<TextMesh>().text = (string) RuntimeServices.Coerce(
                UnityRuntimeServices.GetProperty(this.car.GetComponent("PlayerManager"), "raceTime"),
                typeof (string));
        }
        else
        {
            this.timeText.GetComponent<TextMesh>().text = this.raceTimeEnd;
        }

        // Pausing needs four things: the button pressed, CarScript.timeIsSlowed equal to false,
        // not already paused, and the race not over. A timeScale of 0 stops physics and
        // deltaTime-based motion, and a listener volume of 0 mutes all audio.
        if (Input.GetButtonDown("Pause") &&
            RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.car.GetComponent("CarScript"),
                                                                              "timeIsSlowed"), false) &&
            !this.isPaused && !endOfRace)
        {
            AudioListener.volume = 0.0f;
            this.isPaused = true;
            this.pauseMenu.renderer.enabled = true;
            Time.timeScale = 0.0f;
        }
        else if (Input.GetButtonDown("Pause") && this.isPaused)
        {
            // Because this is an else-if, one press never pauses and unpauses in the same frame.
            // Unpausing does not check timeIsSlowed or endOfRace.
            AudioListener.volume = 1f;
            this.isPaused = false;
            this.pauseMenu.renderer.enabled = false;
            Time.timeScale = 1f;
        }

        // Active on the pause screen and on the result screen. Back reloads the loader scene that
        // matches the current scene and does nothing in any other scene. Back wins over the pad
        // axis in the same frame. Any PadHorizontal value above 0 goes to MainMenu, and any value
        // below 0 quits.
        if (this.isPaused || endOfRace)
        {
            if (Input.GetButtonDown("Back"))
            {
                if (Application.loadedLevelName == "RenvevikTestingScene")
                {
                    // timeScale and the listener volume carry over between scenes. They are set back
                    // to 1 before loading so the new scene does not start frozen at 0 or silent.
                    Time.timeScale = 1f;
                    AudioListener.volume = 1f;
                    Application.LoadLevel("ReloadVehicle1");
                }
                else if (Application.loadedLevelName == "Vehicle2Scene")
                {
                    Time.timeScale = 1f;
                    AudioListener.volume = 1f;
                    Application.LoadLevel("ReloadVehicle2");
                }
            }
            else if (Input.GetAxis("PadHorizontal") > 0)
            {
                Time.timeScale = 1f;
                AudioListener.volume = 1f;
                Application.LoadLevel("MainMenu");
            }
            else if (Input.GetAxis("PadHorizontal") < 0)
            {
                // Application.Quit has no effect in the editor, so there only the log line
                // appears. This branch does not restore timeScale or volume.
                Debug.Log("Pressed Quit");
                Application.Quit();
            }
        }

        // The result screen reuses the pause menu's renderer with the raceEndMenu material. These
        // lines run every frame after the race ends, while the nested block computes the result
        // once.
        if (endOfRace)
        {
            this.pauseMenu.renderer.sharedMaterial = this.raceEndMenu;
            this.pauseMenu.renderer.enabled = true;
            if (!this.raceEndCap)
            {
                // The latch is set at the start of the block. Every later frame skips it, so the
                // sound and the copied time are not repeated.
                this.raceEndCap = true;
                // positionOfPlayer is zero-based here, so 0 is first place. UnboxInt32 expects the
                // boxed value to be an int.
                this.racePositionEnd = RuntimeServices.UnboxInt32(positionOfPlayer);
                // Places 0 to 2, the top three, play clip 2 on raceEndSource, and every other
                // place plays clip 3. A negative place would also take clip 2.
                if (this.racePositionEnd <= 2)
                {
                    UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.audioSource.GetComponent("AudioHandler"), "raceEndSource"),
                                                "PlayOneShot",
                                                new object[]
                                                    {
                                                        RuntimeServices.GetSlice(
                                                            this.audioSource.GetComponent("AudioHandler"),
                                                            "raceStartAndEnd", new object[] {2})
                                                    }, typeof (MonoBehaviour));
                }
                else
                {
                    UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.audioSource.GetComponent("AudioHandler"), "raceEndSource"),
                                                "PlayOneShot",
                                                new object[]
                                                    {
                                                        RuntimeServices.GetSlice(
                                                            this.audioSource.GetComponent("AudioHandler"),
                                                            "raceStartAndEnd", new object[] {3})
                                                    }, typeof (MonoBehaviour));
                }

                // Maps the zero-based place to a label and a comment, and index 3 or more also
                // turns both result texts red. For example, place 4 gives "5th", "Not fast
                // enough!" and red text. Any place of 11 or more shows "12th".
                if (this.racePositionEnd == 0)
                {
                    this.racePositionEndString = "1st";
                    this.comment = "Pro EXO Shifter!";
                }
                else if (this.racePositionEnd == 1)
                {
                    this.racePositionEndString = "2nd";
                    this.comment = "Excellent piloting!";
                }
                else if (this.racePositionEnd == 2)
                {
                    this.racePositionEndString = "3rd";
                    this.comment = "You\'ve got potential!";
                }
                else if (this.racePositionEnd == 3)
                {
                    this.racePositionEndString = "4th";
                    this.comment = "Almost! Keep trying!";
                    this.raceEndPosition.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                    this.raceEndComment.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                }
                else if (this.racePositionEnd == 4)
                {
                    this.racePositionEndString = "5th";
                    this.comment = "Not fast enough!";
                    this.raceEndPosition.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                    this.raceEndComment.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                }
                else if (this.racePositionEnd == 5)
                {
                    this.racePositionEndString = "6th";
                    this.comment = "Not fast enough!";
                    this.raceEndPosition.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                    this.raceEndComment.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                }
                else if (this.racePositionEnd == 6)
                {
                    this.racePositionEndString = "7th";
                    this.comment = "Not fast enough!";
                    this.raceEndPosition.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                    this.raceEndComment.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                }
                else if (this.racePositionEnd == 7)
                {
                    this.racePositionEndString = "8th";
                    this.comment = "Not fast enough!";
                    this.raceEndPosition.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                    this.raceEndComment.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                }
                else if (this.racePositionEnd == 8)
                {
                    this.racePositionEndString = "9th";
                    this.comment = "Not fast enough!";
                    this.raceEndPosition.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                    this.raceEndComment.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                }
                else if (this.racePositionEnd == 9)
                {
                    this.racePositionEndString = "10th";
                    this.comment = "Not fast enough!";
                    this.raceEndPosition.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                    this.raceEndComment.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                }
                else if (this.racePositionEnd == 10)
                {
                    this.racePositionEndString = "11th";
                    this.comment = "Not fast enough!";
                    this.raceEndPosition.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                    this.raceEndComment.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                }
                else if (this.racePositionEnd >= 11)
                {
                    this.racePositionEndString = "12th";
                    this.comment = "Not fast enough!";
                    this.raceEndPosition.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                    this.raceEndComment.GetComponent<TextMesh>().renderer.material.SetColor("_Color", Color.red);
                }

                this.raceEndPosition.GetComponent<TextMesh>().text = this.racePositionEndString;
                // Copied on the same frame the live time was last shown above, because raceEndCap
                // was still false at that point. So the frozen value matches the final live
                // display.
                this.raceTimeEnd = (string) RuntimeServices.Coerce(
                    UnityRuntimeServices.GetProperty(this.car.GetComponent("PlayerManager"), "raceTime"),
                    typeof (string));
                this.raceEndTime.GetComponent<TextMesh>().text = this.raceTimeEnd;
            }

            // The comment text is written every frame but only changes on the latch frame. The
            // three result texts stay visible from here on.
            this.raceEndComment.GetComponent<TextMesh>().text = this.comment;
            this.raceEndPosition.renderer.enabled = true;
            this.raceEndComment.renderer.enabled = true;
            this.raceEndTime.renderer.enabled = true;
        }

        // ToString("#") is called on speed by name. For a numeric speed, "#" gives a whole number,
        // so 87.6 shows as 88, and a value that rounds to 0 shows as an empty string.
        this.speedometerText.GetComponent<TextMesh>().text = (string) RuntimeServices.Coerce(
            UnityRuntimeServices.Invoke(speed, "ToString", new object[] {"#"}, typeof (MonoBehaviour)),
            typeof (string));
        // During the race, the zero-based place 0 to 11 becomes "1st" to "12th"; any other value
        // leaves the previous text. After the race the latched label is shown, so the display
        // stops following positionOfPlayer.
        if (!endOfRace)
        {
            if (RuntimeServices.EqualityOperator(positionOfPlayer, 0))
            {
                this.positionText.GetComponent<TextMesh>().text = "1st";
            }
            else if (RuntimeServices.EqualityOperator(positionOfPlayer, 1))
            {
                this.positionText.GetComponent<TextMesh>().text = "2nd";
            }
            else if (RuntimeServices.EqualityOperator(positionOfPlayer, 2))
            {
                this.positionText.GetComponent<TextMesh>().text = "3rd";
            }
            else if (RuntimeServices.EqualityOperator(positionOfPlayer, 3))
            {
                this.positionText.GetComponent<TextMesh>().text = "4th";
            }
            else if (RuntimeServices.EqualityOperator(positionOfPlayer, 4))
            {
                this.positionText.GetComponent<TextMesh>().text = "5th";
            }
            else if (RuntimeServices.EqualityOperator(positionOfPlayer, 5))
            {
                this.positionText.GetComponent<TextMesh>().text = "6th";
            }
            else if (RuntimeServices.EqualityOperator(positionOfPlayer, 6))
            {
                this.positionText.GetComponent<TextMesh>().text = "7th";
            }
            else if (RuntimeServices.EqualityOperator(positionOfPlayer, 7))
            {
                this.positionText.GetComponent<TextMesh>().text = "8th";
            }
            else if (RuntimeServices.EqualityOperator(positionOfPlayer, 8))
            {
                this.positionText.GetComponent<TextMesh>().text = "9th";
            }
            else if (RuntimeServices.EqualityOperator(positionOfPlayer, 9))
            {
                this.positionText.GetComponent<TextMesh>().text = "10th";
            }
            else if (RuntimeServices.EqualityOperator(positionOfPlayer, 10))
            {
                this.positionText.GetComponent<TextMesh>().text = "11th";
            }
            else if (RuntimeServices.EqualityOperator(positionOfPlayer, 11))
            {
                this.positionText.GetComponent<TextMesh>().text = "12th";
            }
        }
        else
        {
            this.positionText.GetComponent<TextMesh>().text = this.racePositionEndString;
        }

        // A lap count of 0 shows "1/2" and 1 shows "2/2". Higher values change nothing, so "2/2"
        // stays on screen.
        if (RuntimeServices.EqualityOperator(lapsTraveled, 0))
        {
            this.lapText.GetComponent<TextMesh>().text = "1/2";
        }
        else if (RuntimeServices.EqualityOperator(lapsTraveled, 1))
        {
            this.lapText.GetComponent<TextMesh>().text = "2/2";
        }

        // The speedometer has three colour bands. Above mach1Speed the text is solid red and any
        // blink loop is told to stop. Strictly between kit2Boost and mach1Speed, a blink loop is
        // started once. Below kit2Boost the text turns white and the loop stops. A speed exactly
        // equal to either threshold matches no band, so the previous state holds. For example,
        // with kit2Boost 100 and mach1Speed 150, speed 120 blinks and 160 is solid red.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", speed,
                                                                        UnityRuntimeServices.GetProperty(
                                                                            this.car.GetComponent("CarScript"),
                                                                            "mach1Speed"))))
        {
            // A blink call that is still pending runs once more, finds startBlinking true and
            // returns without recolouring, so the solid red set here stays.
            this.speedometerText.renderer.sharedMaterial.SetColor("_Color", Color.red);
            this.startBlinking = true;
        }
        else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", speed,
                                                                             UnityRuntimeServices.GetProperty(
                                                                                 this.car.GetComponent("CarScript"),
                                                                                 "kit2Boost"))) &&
                 RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", speed,
                                                                             UnityRuntimeServices.GetProperty(
                                                                                 this.car.GetComponent("CarScript"),
                                                                                 "mach1Speed"))) &&
                 this.startBlinking)
        {
            // Clearing the flag first lets the blink chain start and stops this branch from
            // starting a second chain on later frames. A call still pending from a stopped chain
            // is cancelled, so only the new chain runs.
            this.startBlinking = false;
            this.CancelInvoke("BlinkRed");
            this.CancelInvoke("BlinkWhite");
            this.Invoke("BlinkRed", 0.0f);
        }
        else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", speed,
                                                                             UnityRuntimeServices.GetProperty(
                                                                                 this.car.GetComponent("CarScript"),
                                                                                 "kit2Boost"))))
        {
            this.speedometerText.renderer.sharedMaterial.SetColor("_Color", Color.white);
            this.startBlinking = true;
        }

        // Written to the shared material, so every renderer using that material gets this tint.
        // The tint is written before this frame's fade step, so it uses the alpha computed on the
        // previous frame.
        this.countdown.renderer.sharedMaterial.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, this.countdownAlpha));
        // Each step multiplies alpha by (1 - 4 times deltaTime) per frame and eases the scale
        // toward 0.25 at the same rate. At 60 fps that factor is about 0.933, so 0.5 falls below
        // 0.001 after about 90 frames, roughly 1.5 s. Mathf.Lerp clamps t at 1, so a frame longer
        // than 0.25 s drops alpha straight to 0.
        if (this.count1)
        {
            this.countdownAlpha = Mathf.Lerp(this.countdownAlpha, 0, Time.deltaTime*4);
            Vector3 scale = this.countdown.localScale;
            scale.x = Mathf.Lerp(this.countdown.localScale.x, 0.25f, Time.deltaTime*4);
            this.countdown.localScale = scale;
            scale = this.countdown.localScale;
            scale.y = Mathf.Lerp(this.countdown.localScale.y, 0.25f, Time.deltaTime*4);
            this.countdown.localScale = scale;
            if (this.countdownAlpha < 0.001f)
            {
                // Ending a step hides the sign and resets alpha to 0.5 before the next step shows
                // it, so each step starts at the same alpha.
                this.count1 = false;
                this.countdown.renderer.enabled = false;
                this.countdownAlpha = 0.5f;
                this.Second();
            }
        }
        else if (this.count2)
        {
            this.countdownAlpha = Mathf.Lerp(this.countdownAlpha, 0, Time.deltaTime*4);
            Vector3 scale = this.countdown.localScale;
            scale.x = Mathf.Lerp(this.countdown.localScale.x, 0.25f, Time.deltaTime*4);
            this.countdown.localScale = scale;
            scale = this.countdown.localScale;
            scale.y = Mathf.Lerp(this.countdown.localScale.y, 0.25f, Time.deltaTime*4);
            this.countdown.localScale = scale;
            if (this.countdownAlpha < 0.001f)
            {
                this.count2 = false;
                this.countdown.renderer.enabled = false;
                this.countdownAlpha = 0.5f;
                this.Third();
            }
        }
        else if (this.count3)
        {
            this.countdownAlpha = Mathf.Lerp(this.countdownAlpha, 0, Time.deltaTime*4);
            Vector3 scale = this.countdown.localScale;
            scale.x = Mathf.Lerp(this.countdown.localScale.x, 0.25f, Time.deltaTime*4);
            this.countdown.localScale = scale;
            scale = this.countdown.localScale;
            scale.y = Mathf.Lerp(this.countdown.localScale.y, 0.25f, Time.deltaTime*4);
            this.countdown.localScale = scale;
            if (this.countdownAlpha < 0.001f)
            {
                this.count3 = false;
                this.countdown.renderer.enabled = false;
                this.countdownAlpha = 0.5f;
                this.Race();
            }
        }
        else if (go)
        {
            // After Race, the GO sign fades at half the rate, a factor of about 0.967 per frame at
            // 60 fps, taking roughly 3 s. go stays true, so once the sign is hidden and alpha is
            // reset, this branch keeps fading a hidden sign on later frames.
            this.countdownAlpha = Mathf.Lerp(this.countdownAlpha, 0, Time.deltaTime*2);
            Vector3 scale = this.countdown.localScale;
            scale.x = Mathf.Lerp(this.countdown.localScale.x, 0.25f, Time.deltaTime*2);
            this.countdown.localScale = scale;
            scale = this.countdown.localScale;
            scale.y = Mathf.Lerp(this.countdown.localScale.y, 0.25f, Time.deltaTime*2);
            this.countdown.localScale = scale;
            if (this.countdownAlpha < 0.001f)
            {
                this.countdown.renderer.enabled = false;
                this.countdownAlpha = 0.5f;
            }
        }

        // Kit state is read once per frame. With currentKit equal to n, kits 1 to n show their
        // complete material tinted redHalf, kit n+1 shows its charge material filling by cooldown,
        // and the rest are hidden. A value of 0 or less shows only kit 1 charging, and 4 or more
        // shows all four complete.
        object currentKit = UnityRuntimeServices.GetProperty(this.car.GetComponent("CarScript"), "currentEXOKIT");
        object kitCoolDown = UnityRuntimeServices.GetProperty(this.car.GetComponent("CarScript"), "EXOKITcoolDown");
        object timeUntilNextKit = UnityRuntimeServices.GetProperty(this.car.GetComponent("CarScript"), "timeUntilNextKit");
        object kitRenderer;
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", currentKit, 0)))
        {
            // Each renderer change follows the same steps: read the renderer by name, set the
            // property, then call PropagateValueTypeChanges for that same member.
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit1Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", false);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit2Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit3Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", false);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit3Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit4Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", false);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit4Charge, "renderer", kitRenderer)
                    });
            // The material is assigned before SetFloat, so the cutoff lands on the charge material
            // this kit now uses and not on one left from an earlier state.
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit1ChargeMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit1Charge, "renderer", kitRenderer)
                    });
            // _Cutoff is Lerp(1, 0, EXOKITcoolDown / timeUntilNextKit). For example, 3 / 6 gives
            // 0.5, a cooldown of 0 gives 1, and 6 / 6 gives 0. Mathf.Lerp clamps, so ratios above
            // 1 stay at 0 and ratios below 0 stay at 1. The value goes into the shared charge
            // material.
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer"),
                                                 "sharedMaterial"), "SetFloat",
                new object[]
                    {
                        "_Cutoff", Mathf.Lerp(1, 0, RuntimeServices.UnboxSingle(
                            RuntimeServices.InvokeBinaryOperator("op_Division", kitCoolDown, timeUntilNextKit)))
                    }, typeof (MonoBehaviour));
        }
        else if (RuntimeServices.EqualityOperator(currentKit, 1))
        {
            // One kit finished: kit 1 switches to its complete material, kit 2 becomes the
            // charging indicator, and kits 3 and 4 are hidden.
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit1Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit2Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit3Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", false);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit3Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit4Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", false);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit4Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit1CompleteMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit1Charge, "renderer", kitRenderer)
                    });
            // Writes redHalf into the shared complete material. Every object using that material
            // gets the same tint, and the value is rewritten every frame.
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer"),
                                                 "sharedMaterial"), "SetColor", new object[] {"_TintColor", this.redHalf},
                typeof (MonoBehaviour));
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit2ChargeMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit2Charge, "renderer", kitRenderer)
                    });
            // Uses the same cutoff formula as kit 1 did, now applied to kit 2's charge material.
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer"),
                                                 "sharedMaterial"), "SetFloat",
                new object[]
                    {
                        "_Cutoff", Mathf.Lerp(1, 0, RuntimeServices.UnboxSingle(
                            RuntimeServices.InvokeBinaryOperator("op_Division", kitCoolDown, timeUntilNextKit)))
                    }, typeof (MonoBehaviour));
        }
        else if (RuntimeServices.EqualityOperator(currentKit, 2))
        {
            // Two kits finished: kits 1 and 2 show complete, kit 3 charges and kit 4 is hidden.
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit1Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit2Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit3Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit3Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit4Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", false);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit4Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit1CompleteMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit1Charge, "renderer", kitRenderer)
                    });
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer"),
                                                 "sharedMaterial"), "SetColor", new object[] {"_TintColor", this.redHalf},
                typeof (MonoBehaviour));
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit2CompleteMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit2Charge, "renderer", kitRenderer)
                    });
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer"),
                                                 "sharedMaterial"), "SetColor", new object[] {"_TintColor", this.redHalf},
                typeof (MonoBehaviour));
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit3Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit3ChargeMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit3Charge, "renderer", kitRenderer)
                    });
            // Uses the same cooldown ratio, now filling kit 3's charge material.
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit3Charge, "renderer"),
                                                 "sharedMaterial"), "SetFloat",
                new object[]
                    {
                        "_Cutoff", Mathf.Lerp(1, 0, RuntimeServices.UnboxSingle(
                            RuntimeServices.InvokeBinaryOperator("op_Division", kitCoolDown, timeUntilNextKit)))
                    }, typeof (MonoBehaviour));
        }
        else if (RuntimeServices.EqualityOperator(currentKit, 3))
        {
            // Three kits finished: kits 1 to 3 show complete and kit 4 is the charging indicator.
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit1Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit2Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit3Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit3Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit4Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit4Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit1CompleteMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit1Charge, "renderer", kitRenderer)
                    });
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer"),
                                                 "sharedMaterial"), "SetColor", new object[] {"_TintColor", this.redHalf},
                typeof (MonoBehaviour));
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit2CompleteMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit2Charge, "renderer", kitRenderer)
                    });
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer"),
                                                 "sharedMaterial"), "SetColor", new object[] {"_TintColor", this.redHalf},
                typeof (MonoBehaviour));
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit3Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit3CompleteMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit3Charge, "renderer", kitRenderer)
                    });
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit3Charge, "renderer"),
                                                 "sharedMaterial"), "SetColor", new object[] {"_TintColor", this.redHalf},
                typeof (MonoBehaviour));
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit4Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit4ChargeMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit4Charge, "renderer", kitRenderer)
                    });
            // Uses the same cutoff formula, now on kit 4's charge material.
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit4Charge, "renderer"),
                                                 "sharedMaterial"), "SetFloat",
                new object[]
                    {
                        "_Cutoff", Mathf.Lerp(1, 0, RuntimeServices.UnboxSingle(
                            RuntimeServices.InvokeBinaryOperator("op_Division", kitCoolDown, timeUntilNextKit)))
                    }, typeof (MonoBehaviour));
        }
        else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", currentKit, 4)))
        {
            // Four or more kits: all indicators show complete and no _Cutoff is written, so no kit
            // appears to be charging.
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit1Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit2Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit3Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit3Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit4Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "enabled", true);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit4Charge, "renderer", kitRenderer)
                    });
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit1CompleteMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit1Charge, "renderer", kitRenderer)
                    });
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit1Charge, "renderer"),
                                                 "sharedMaterial"), "SetColor", new object[] {"_TintColor", this.redHalf},
                typeof (MonoBehaviour));
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit2CompleteMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit2Charge, "renderer", kitRenderer)
                    });
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit2Charge, "renderer"),
                                                 "sharedMaterial"), "SetColor", new object[] {"_TintColor", this.redHalf},
                typeof (MonoBehaviour));
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit3Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit3CompleteMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit3Charge, "renderer", kitRenderer)
                    });
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit3Charge, "renderer"),
                                                 "sharedMaterial"), "SetColor", new object[] {"_TintColor", this.redHalf},
                typeof (MonoBehaviour));
            kitRenderer = UnityRuntimeServices.GetProperty(this.kit4Charge, "renderer");
            RuntimeServices.SetProperty(kitRenderer, "sharedMaterial", this.kit4CompleteMaterial);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(this.kit4Charge, "renderer", kitRenderer)
                    });
            UnityRuntimeServices.Invoke(
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.kit4Charge, "renderer"),
                                                 "sharedMaterial"), "SetColor", new object[] {"_TintColor", this.redHalf},
                typeof (MonoBehaviour));
        }
    }
}
