/*
 * Each test drives the game through the static Play harness: it loads a scene, or takes a car from
 * Play.Race, and then feeds Run strings made of a count and optional axis values or buttons. It
 * then checks scene objects, Play.Log, Engine state, Time and Application. Every test starts with
 * a Load or Race, so each one begins from a freshly loaded scene. Start runs the whole program
 * instead, with Console input and output redirected, so the tests can read the printed "== "
 * reports.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start's jobs: race start, HUD, kits, dashes, pause and exits, the menu, bad input.</summary>
public class StartTests
{
    /// <summary>
    /// Finds the named TextMesh through Play.Get and returns its current text; the HUD clock, speed
    /// and position are read this way.
    /// </summary>
    static string Text(string name) { return Play.Get<TextMesh>(name).text; }
    /// <summary>
    /// This is a prefix match on "sound " plus the clip, so "raceStartAndEnd" catches both the _0
    /// and _1 entries and "menuEffect" catches every variant.
    /// </summary>
    static string[] Sounds(string clip) { return Play.Log.Where(l => l.StartsWith("sound " + clip)).ToArray(); }

    [Fact]
    public void RaceStartCountsDownThreeTwoOneGoThenTimesTheRace()
    {
        Play.Load("RenvevikTestingScene");
        Renderer countdown = GameObject.Find("Countdown").renderer;
        var shown = new List<string>();
        string timeAtGo = null;
        // Steps one frame at a time for 400 frames. It records each material the countdown shows
        // while enabled, in first-seen order, and reads the clock on the first frame go is true.
        for (int i = 0; i < 400; i++)
        {
            Play.Run("1");
            // The Contains check keeps a single entry per material, so the list proves the order
            // of the steps, not how long each one lasts.
            if (countdown.enabled && !shown.Contains(countdown.sharedMaterial.name)) shown.Add(countdown.sharedMaterial.name);
            if (HUD_Main.go && timeAtGo == null) timeAtGo = Text("HUD_Time");
        }
        Assert.Equal(new[] { "count3", "count2", "count1", "countGo" }, shown);
        // Three _0 sounds and then one _1 sound, one for each number and one for Go.
        Assert.Equal(new[] { "sound raceStartAndEnd_0 on AudioHandler", "sound raceStartAndEnd_0 on AudioHandler",
                             "sound raceStartAndEnd_0 on AudioHandler", "sound raceStartAndEnd_1 on AudioHandler" }, Sounds("raceStartAndEnd"));
        // The clock still reads zero on the frame go turns true, so timing starts at Go.
        Assert.Equal("0:00:00", timeAtGo);
        Play.Run("120");
        Assert.StartsWith("0:0", Text("HUD_Time"));
        Assert.NotEqual("0:00:00", Text("HUD_Time"));
    }

    [Fact]
    public void CountdownStepsWaitForEachFadeToEnd()
    {
        Play.Load("RenvevikTestingScene");
        Renderer countdown = GameObject.Find("Countdown").renderer;
        // Worked timeline: nothing is shown after 59 frames, count3 is up by frame 61 and still up
        // at 121, and count2 appears by 181.
        Play.Run("59");
        Assert.False(countdown.enabled);
        Play.Run("2");
        Assert.Equal("count3", countdown.sharedMaterial.name);
        Play.Run("60");
        Assert.Equal("count3", countdown.sharedMaterial.name);
        Play.Run("60");
        Assert.Equal("count2", countdown.sharedMaterial.name);
        Assert.False(HUD_Main.go);
    }

    [Fact]
    public void SpeedDrivesTheHudCamerasAndEffects()
    {
        CarScript car = Play.Race();
        Transform needle = GameObject.Find("HUD_Speedometer_Needle").transform;
        Transform wheel = GameObject.Find("Wheel").transform;
        Transform laser = GameObject.Find("LaserCircle").transform;
        Camera cam = Camera.main;
        Quaternion wheelTurn = wheel.localRotation, laserTurn = laser.localRotation;
        // The needle rests at 202.5 degrees around z; the last argument sets one decimal place of
        // precision.
        Assert.Equal(202.5f, needle.localEulerAngles.z, 1);

        Play.Run("300 Trigger=-1");
        Assert.InRange(car.speed, 500, 800);
        AudioSource crowd = Play.Get<AudioSource>("Crowd");
        Assert.True(crowd.isPlaying && !crowd.mute);
        // The "#" format drops the fractional part, and it would show an empty string for a speed
        // of zero.
        Assert.Equal(car.speed.ToString("#"), Text("HUD_Speed"));
        // Engine.Labels holds the speed unformatted, so the label and the HUD are checked
        // separately.
        Assert.Contains("Speed: " + car.speed, Engine.Labels);
        Assert.True(needle.localEulerAngles.z > 230);
        Assert.True(Play.Get<ParticleSystem>("Particle_SpeedLines").emissionRate > 0);
        Assert.NotEqual(wheelTurn.x, wheel.localRotation.x);
        Assert.NotEqual(laserTurn.y, laser.localRotation.y);
        Assert.True(cam.fieldOfView > 100);
        Assert.InRange(cam.GetComponent<SmoothFollow_Camera>().distance, 4, 9);
        Transform chassis = GameObject.Find("Chassis").transform;
        // The chassis trails the car by between 0 and 3 units along z.
        Assert.InRange(car.transform.position.z - chassis.position.z, 0, 3);
        // Lifted clear of the ground, the car hovers there; the chassis eases up after it.
        car.transform.position += Vector3.up * 3;
        Play.Run("1 Trigger=-1");
        // One frame after the lift, the chassis is still below 1 in y, so it has not jumped the 3
        // units with the car.
        Assert.InRange(chassis.position.y, 0, 1);
        // Puts the car back on the ground before the horizon checks.
        car.transform.position -= Vector3.up * 3;
        Transform horizon = GameObject.Find("HorizonFlare").transform;
        // The flare's z matches the car's local point (0, 20, 300) transformed into world space.
        Assert.Equal(car.transform.TransformPoint(0, 20, 300).z, horizon.position.z, 1);
        // A dot product above 0.99 means the flare faces the camera to within about 8 degrees,
        // since acos 0.99 is about 8.1.
        Assert.True(Vector3.Dot(horizon.forward, (cam.transform.position - horizon.position).normalized) > 0.99f);
        Material flare = GameObject.Find("LightFlare").renderer.material;
        Assert.Equal(1, flare.GetColor("_TintColor").a);
        Play.Run("1");
        // After one frame without Trigger, the flare's tint alpha drops from 1 to 0.
        Assert.Equal(0, flare.GetColor("_TintColor").a);
        // Thirty frames of full right steering tilt the HUD to 10 degrees; the next run steers
        // left for the same count.
        Play.Run("30 Trigger=-1 Horizontal=1");
        Assert.Equal(10, GameObject.Find("HUD").transform.localEulerAngles.z, 1);
        Play.Run("30 Trigger=-1 Horizontal=-1");

        // One kit's boost passes kit2Boost, where the speedometer blinks, then mach1Speed.
        Play.Run("150 Trigger=-1");
        Renderer speedText = GameObject.Find("HUD_Speed").renderer;
        var colours = new HashSet<string>();
        bool red = false, aberration = false;
        // Holds Fire1 for 200 frames. Colours are sampled only between kit2Boost and mach1Speed,
        // so two distinct colours prove the blink. red is overwritten each frame above mach1Speed,
        // so it reflects the last such frame. aberration is OR-ed, so any single frame above 5 is
        // enough.
        for (int i = 0; i < 200; i++)
        {
            Play.Run("1 Trigger=-1 Fire1");
            if (car.speed > car.kit2Boost && car.speed < car.mach1Speed) colours.Add(speedText.sharedMaterial.GetColor("_Color").ToString());
            if (car.speed > car.mach1Speed) red = speedText.sharedMaterial.GetColor("_Color").g == 0 && crowd.mute;
            aberration |= Play.Get<Vignetting>("HUD Camera").chromaticAberration > 5;
        }
        Assert.Equal(2, colours.Count);
        Assert.True(red);
        Assert.True(aberration);
    }

    [Fact]
    public void KitsChargeShowAndBoostInSlowTime()
    {
        CarScript car = Play.Race();
        Renderer bar1 = GameObject.Find("Kit_1_Charging").renderer, bar2 = GameObject.Find("Kit_2_Charging").renderer;
        Renderer piece = GameObject.Find("ExoKit01Left").renderer;
        // At the start there are no kits, the first bar is charging and the second bar is hidden.
        Assert.Equal(0, car.currentEXOKIT);
        Assert.Equal("kit1Charge", bar1.sharedMaterial.name);
        Assert.False(bar2.enabled);
        // After 125 frames one kit is complete, the second bar starts charging and the kit piece
        // appears.
        Play.Run("125");
        Assert.Equal(1, car.currentEXOKIT);
        Assert.Equal("kit1Complete", bar1.sharedMaterial.name);
        Assert.True(bar2.enabled);
        Assert.Equal("kit2Charge", bar2.sharedMaterial.name);
        Assert.True(piece.enabled);

        // Pressing Fire1 with a kit ready slows time to 0.25 and hides the flame.
        Play.Run("1 Fire1");
        Assert.Equal(0.25f, Time.timeScale);
        Assert.True(car.timeIsSlowed);
        Assert.False(car.flameJet1.renderer.enabled);
        // Slow time still holds after 58 frames of Fire1 and is over by 62. Time.timeScale returns
        // to 1 and fixedDeltaTime to 0.02.
        Play.Run("57 Fire1");
        Assert.Equal(0.25f, Time.timeScale);
        Play.Run("4 Fire1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime, 5);
        Assert.True(car.flameJet1.renderer.enabled);
        // The kit is still held after 160 more frames and is spent by 170.
        Play.Run("160 Fire1");
        Assert.Equal(1, car.currentEXOKIT);
        Play.Run("10 Fire1");
        Assert.Equal(0, car.currentEXOKIT);
        // The piece stays visible for 50 frames after the kit is spent and is hidden by 65.
        Play.Run("50");
        Assert.True(piece.enabled);
        Play.Run("15");
        Assert.False(piece.enabled);
    }

    [Fact]
    public void KitRulesKeepFourAtMostAndOneBoostAtATime()
    {
        CarScript car = Play.Race();
        // Six hundred frames charge up to the limit of four kits, with the cooldown at zero.
        Play.Run("600");
        Assert.Equal(4, car.currentEXOKIT);
        Assert.Equal(0, car.EXOKITcoolDown);
        Assert.True(GameObject.Find("Kit_4_Charging").renderer.enabled);
        Assert.Equal("kit4Complete", GameObject.Find("Kit_4_Charging").renderer.sharedMaterial.name);

        // A second press during a boost uses no kit: the first is spent after 3 s, and no other.
        Play.Run("1 Fire1");
        Play.Run("100");
        Play.Run("1 Fire1");
        // The second press does not slow time again.
        Assert.Equal(1, Time.timeScale);
        Play.Run("200");
        // Exactly one kit was spent across both presses, leaving three.
        Assert.Equal(3, car.currentEXOKIT);
    }

    [Fact]
    public void SideDashesSpendAChunkAndLastAFewFrames()
    {
        CarScript car = Play.Race();
        Play.Run("120 Trigger=-1");
        // The meter and chunk size are saved so the dash cost can be checked.
        float chunk = car.quickBoostChunk, coolDown = car.quickBoostCoolDown;
        Play.Run("1 Trigger=-1 Left_Bumper");
        // One dash takes exactly one chunk off the meter, to one decimal place.
        Assert.Equal(coolDown - chunk, car.quickBoostCoolDown, 1);
        Assert.True(Play.Get<Animation>("AudioHandler").IsPlaying("quickBoostLeft"));
        Play.Run("8 Trigger=-1");
        float x = car.transform.position.x;
        // Eight frames of dash carry the car past x = -5.
        Assert.True(x < -5);
        Assert.True(car.leftWheelDashPuffParticle.enableEmission);
        Play.Run("10 Trigger=-1");
        Assert.False(car.leftWheelDashPuffParticle.enableEmission);
        // The CarScript on VehicleHandler shares the car's x position.
        Assert.Equal(car.transform.position.x, Play.Get<CarScript>("VehicleHandler").transform.position.x);
        float after = car.transform.position.x;
        Play.Run("10 Trigger=-1");
        // After the dash the x position holds steady over 10 frames, to two decimals, so no
        // sideways drift remains.
        Assert.Equal(after, car.transform.position.x, 2);

        // Fire2 starts a right dash, and Fire3 is a third dash input.
        Play.Run("1 Trigger=-1 Fire2");
        Assert.True(Play.Get<Animation>("AudioHandler").IsPlaying("quickBoostRight"));
        Play.Run("12 Trigger=-1");
        Play.Run("1 Trigger=-1 Fire3");
        Play.Run("12 Trigger=-1");
        // Three dashes emptied the meter: a fourth has no chunk to spend.
        float empty = car.quickBoostCoolDown;
        Play.Run("1 Trigger=-1 Right_Bumper");
        // The meter has risen instead of dropping, and no puff starts, so the fourth press did
        // nothing.
        Assert.True(car.quickBoostCoolDown > empty);
        Assert.False(car.rightWheelDashPuffParticle.enableEmission);
    }

    [Fact]
    public void PauseStopsTheClockAndItsMenuLeadsOut()
    {
        Play.Load("RenvevikTestingScene");
        Play.Run("460");
        Play.Run("1 Pause");
        string stopped = Text("HUD_Time");
        Assert.True(GameObject.Find("PauseMenu").renderer.enabled);
        Play.Run("60");
        // The clock stays frozen through 60 paused frames and moves again after unpausing.
        Assert.Equal(stopped, Text("HUD_Time"));
        Play.Run("1 Pause");
        Play.Run("30");
        Assert.NotEqual(stopped, Text("HUD_Time"));

        Play.Run("1 Pause");
        Play.Run("1 Back");
        Play.Run("1");
        // Skip(1) drops the first "loading level" entry, the one from the initial Load. Back then
        // goes through ReloadVehicle1 to the race scene, with time scale and volume restored.
        Assert.Equal(new[] { "loading level ReloadVehicle1", "loading level RenvevikTestingScene" },
                     Play.Log.Where(l => l.StartsWith("loading level")).Skip(1));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Play.Run("400");
        Assert.Equal("5th", Text("HUD_Position"));

        // The same Back path in Vehicle2Scene reloads through ReloadVehicle2 and comes back to
        // Vehicle2Scene.
        Play.Load("Vehicle2Scene");
        Play.Run("460");
        Play.Run("1 Pause");
        Play.Run("1 Back");
        Play.Run("1");
        Assert.Equal("Vehicle2Scene", Application.loadedLevelName);
        Assert.Contains("loading level ReloadVehicle2", Play.Log);

        Play.Run("460");
        Play.Run("1 Pause");
        // A pad push to the right in the pause menu leads to MainMenu at full volume.
        Play.Run("1 PadHorizontal=1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void PauseIsRefusedWhileTimeIsSlowed()
    {
        Play.Load("RenvevikTestingScene");
        // By 550 frames a kit is ready. Fire1 starts slow time, and a Pause on the next frame
        // leaves both the slow time and the hidden menu as they were.
        Play.Run("550");
        Play.Run("1 Fire1");
        Play.Run("1 Fire1 Pause");
        Assert.Equal(0.25f, Time.timeScale);
        Assert.False(GameObject.Find("PauseMenu").renderer.enabled);
    }

    [Fact]
    public void QuitFromThePauseMenuEndsTheProgram()
    {
        // A pad push to the left in the pause menu chooses Quit. Exactly three report headers are
        // printed, so the run ends after the quit.
        string output = Start("RenvevikTestingScene", "400\n1 Pause\n1 PadHorizontal=-1\n60\n");
        Assert.Contains("Pressed Quit", output);
        Assert.Contains("quit", output);
        Assert.Equal(3, output.Split('\n').Count(l => l.StartsWith("== ")));
    }

    [Fact]
    public void TheReportSaysEachPictureThatChanged()
    {
        // Splitting on "== " leaves the text before the first header at index 0, so index n holds
        // the report for input line n.
        string[] reports = Start("RenvevikTestingScene", "61\n120\n340\n1 Pause\n60\n1 Pause\n").Split("== ");
        Assert.DoesNotContain("shown", reports[0]);
        Assert.Contains("shown Countdown: count3", reports[1]);
        Assert.Contains("hidden PauseMenu", reports[1]);
        Assert.Contains("shown Countdown: count2", reports[2]);
        Assert.DoesNotContain("PauseMenu", reports[2]);
        Assert.Contains("shown PauseMenu: pause", reports[4]);
        // Sixty paused frames change no picture, so that report says nothing was shown.
        Assert.DoesNotContain("shown", reports[5]);
        Assert.Contains("hidden PauseMenu", reports[6]);
        // The flare's alpha changes during the run, yet it never appears in any report.
        Assert.DoesNotContain("LightFlare", string.Concat(reports));
    }

    [Fact]
    public void AnUnreadableLineIsSaidAndSkipped()
    {
        // The two unreadable lines are reported and skipped, while the blank, "1" and "60" lines
        // give no error. Only one line starts with "== MainMenu".
        string output = Start("MainMenu", "abc\n1 Vertical=x\n1\n\n60\n");
        Assert.Contains("cannot read line: abc", output);
        Assert.Contains("cannot read line: 1 Vertical=x", output);
        Assert.Equal(1, output.Split('\n').Count(l => l.StartsWith("== MainMenu")));
    }

    /// <summary>
    /// Engine.Output is bound to Console.WriteLine, which writes to whatever Console.Out is when
    /// called, so program output lands in the StringWriter after SetOut. The finally block restores
    /// the previous writer even if Main throws.
    /// </summary>
    static string Start(string scene, string input)
    {
        Play.Load(scene);
        Engine.Output = System.Console.WriteLine;
        TextWriter before = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(output);
        System.Console.SetIn(new StringReader(input));
        try { Program.Main(new[] { scene }); }
        finally { System.Console.SetOut(before); }
        return output.ToString();
    }

    /// <summary>
    /// The shared material's name tells which picture a renderer is showing.
    /// </summary>
    static Material Shown(string name) { return GameObject.Find(name).renderer.sharedMaterial; }

    [Fact]
    public void MainMenuIntroThenButtonsPanelsAndVehicleSelect()
    {
        Play.Load("MainMenu");
        // Reads the second AudioSource on the menu camera, at index 1.
        AudioSource engine1 = GameObject.Find("MainMenuCamera").GetComponents<AudioSource>()[1];
        Play.Run("420");
        // After 420 frames the top menu layer is fading, and after 840 frames the engine pitch is
        // above 0.6.
        Assert.True(Shown("MenuLayer1").GetColor("_TintColor").a < 1);
        Play.Run("420");
        Assert.True(engine1.pitch > 0.6f);
        Play.Run("1 Vertical=-1");
        // A press during the intro plays no menu sound.
        Assert.Empty(Sounds("menuEffect"));
        Play.Run("60");
        Transform wheel = GameObject.Find("Wheel").transform;
        Quaternion turn = wheel.localRotation;

        // Pressing down moves the highlight from Race to Controls and plays one menuEffect_3.
        Play.Run("1 Vertical=-1");
        Assert.Equal("buttonControlsHover", Shown("ButtonControls").name);
        Assert.Equal("buttonRace", Shown("ButtonRace").name);
        Assert.Single(Sounds("menuEffect_3"));
        Play.Run("1 Fire1");
        Play.Run("1");
        // Fire1 opens the controls slate on the next frame. Fire2 closes it, and the same steps
        // one button lower show the credits.
        Assert.Equal("controls", Shown("ControlAndCreditSlate").name);
        Play.Run("1 Fire2");
        Play.Run("1 Vertical=-1");
        Play.Run("1 Fire1");
        Play.Run("1");
        Assert.Equal("credits", Shown("ControlAndCreditSlate").name);
        Play.Run("1 Fire2");
        // Two up presses, with an idle frame between them, return the highlight to Race.
        Play.Run("1 Vertical=1");
        Play.Run("1");
        Play.Run("1 Vertical=1");
        Assert.Equal("buttonRaceHover", Shown("ButtonRace").name);
        Assert.NotEqual(turn.x, wheel.localRotation.x);
        // The menu vehicle sits between 0.05 and 0.075 in local y.
        Assert.InRange(GameObject.Find("MenuVehicle1").transform.localPosition.y, 0.05f, 0.075f);

        Play.Run("1 Fire1");
        Play.Run("1 Horizontal=-1");
        Play.Run("120");
        // Holding left for 120 frames pans both the camera and LookAtTarget to x = -3. Pressing
        // right takes them to 3, where Fire1 loads ReloadVehicle1 and then the race scene.
        Assert.Equal(-3, Camera.main.transform.position.x, 1);
        Assert.Equal(-3, GameObject.Find("LookAtTarget").transform.position.x, 1);
        Play.Run("1 Horizontal=1");
        Play.Run("120");
        Assert.Equal(3, Camera.main.transform.position.x, 1);
        Play.Run("1 Fire1");
        Assert.Equal("ReloadVehicle1", Application.loadedLevelName);
        Play.Run("1");
        Assert.Equal("RenvevikTestingScene", Application.loadedLevelName);
    }

    [Fact]
    public void MenuHighlightWrapsAroundAndQuitEndsTheProgram()
    {
        Play.Load("MainMenu");
        Play.Run("905");
        // From Race, pressing up wraps the highlight to Quit, and pressing down wraps it back to
        // Race.
        Play.Run("1 Vertical=1");
        Assert.Equal("buttonQuitHover", Shown("ButtonQuit").name);
        Play.Run("1");
        Play.Run("1 Vertical=-1");
        Assert.Equal("buttonRaceHover", Shown("ButtonRace").name);
        Play.Run("1 Fire1");
        Play.Run("1 Horizontal=-1");
        Play.Run("1 Fire1");
        Play.Run("1");
        // Choosing the left vehicle loads Vehicle2Scene.
        Assert.Equal("Vehicle2Scene", Application.loadedLevelName);

        Play.Load("MainMenu");
        Play.Run("905");
        Play.Run("1 Vertical=1");
        Play.Run("1 Fire1");
        // Fire1 on Quit sets Engine.quitting.
        Assert.True(Engine.quitting);
    }
}
