// The scenes, built in code as the engine would load them: only the objects, components and
// settings that the scripts use. Missing art (materials, clips, shaders) is a named placeholder.
using System;
using UnityEngine;

/// <summary>
/// Each builder below runs from Engine.LoadLevel after the previous scene's objects, invokes and
/// routines are cleared, so what it makes is the whole new scene, and no script's Start runs until
/// the next Engine.Frame.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before the first Engine.LoadLevel: a name that is not registered only prints that
    /// the level couldn't be loaded and leaves the scene as it was.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("RenvevikTestingScene", () => Race(1));
        Engine.RegisterScene("Vehicle2Scene", () => Race(2));
        // Each reload scene is one empty object carrying the script of the same name.
        Engine.RegisterScene("ReloadVehicle1", () => Make("ReloadVehicle1").AddComponent<ReloadVehicle1>());
        Engine.RegisterScene("ReloadVehicle2", () => Make("ReloadVehicle2").AddComponent<ReloadVehicle2>());
        Engine.RegisterScene("MainMenu", MainMenu);
    }

    /// <summary>
    /// The parent is set before the position, and position rather than localPosition is written, so
    /// x, y and z are world coordinates: Make("Wheel", 1.5f, 0, 8.5f, chassis) lands at world (1.5,
    /// 0, 8.5) wherever the chassis is.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// Every call makes a new material, so two calls with one name give distinct objects that
    /// Program's report cannot tell apart, since it compares only names.
    /// </summary>
    static Material Mat(string name) { return new Material(Shader.Find("Placeholder")) { name = name }; }

    /// <summary>
    /// The added Renderer starts enabled, so the object counts as shown from the first report on.
    /// </summary>
    static GameObject Show(GameObject o, Material material)
    {
        o.AddComponent<Renderer>().sharedMaterial = material;
        return o;
    }

    /// <summary>
    /// Box also puts the object on the layer: 8 for the track (the cars' groundMask), 9 for the
    /// cars, 10 for the walls, 11 for the obstacles and 12 for the path marker; checkpoints, the
    /// triggers and the start ground stay on 0.
    /// </summary>
    static Collider Box(GameObject o, float x, float y, float z, int layer, bool trigger = false)
    {
        Collider c = o.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        c.isTrigger = trigger;
        o.layer = layer;
        return c;
    }

    /// <summary>
    /// A clip's length in seconds, divided by the source's pitch, decides how long
    /// AudioSource.isPlaying stays true after a non-looping Play; the default is 1.
    /// </summary>
    static AudioClip Clip(string name, float length = 1) { return new AudioClip { name = name, length = length }; }

    /// <summary>
    /// Names run from name_0 up: Clips("engine", 8, 2) gives engine_0 to engine_7, each 2 s long.
    /// </summary>
    static AudioClip[] Clips(string name, int count, float length = 1)
    {
        var clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = Clip(name + "_" + i, length);
        return clips;
    }

    static ParticleSystem Particles(string name, GameObject parent)
    {
        // Make places the child at world 0,0,0; setting localPosition afterwards moves it onto the
        // parent's origin. Each system gets its own renderer and a material named after it.
        GameObject o = Show(Make(name, 0, 0, 0, parent), Mat(name));
        o.transform.localPosition = Vector3.zero;
        return o.AddComponent<ParticleSystem>();
    }

    static TextMesh Text(string name, GameObject parent)
    {
        // The renderer matters: Program prints a TextMesh only while its object's renderer is
        // enabled.
        return Show(Make(name, 0, 0, 0, parent), Mat("font " + name)).AddComponent<TextMesh>();
    }

    /// <summary>
    /// A hover car on the vehicle layer: its input source, CarScript under settings where one
    /// kit's boost passes kit2Boost and then mach1Speed, its particle systems, rigidbody and
    /// collider.
    /// </summary>
    static CarScript Car<T>(string name, string tag, float x) where T : InputManager, new()
    {
        GameObject car = Make(name, x, 1, 10);
        car.tag = tag;
        // The input script is added before CarScript, and Engine sends Start in component order,
        // so its Start runs first.
        car.AddComponent<T>();
        CarScript s = car.AddComponent<CarScript>();
        s.moveAutomatically = true;
        s.maxSpeed = 800;
        s.minSpeed = 0;
        s.speedPercentages = new float[] { 0, 700, 300, 900, 1100 };
        s.timeUntilNextKit = 2;
        // Mask 256, the bit of layer 8 that Box gives the track; the start ground is on layer 0
        // and is not in it.
        s.groundMask = 1 << 8;
        foreach (var field in typeof(CarScript).GetFields())
            if (field.FieldType == typeof(ParticleSystem)) field.SetValue(s, Particles(field.Name, car));
        car.AddComponent<Rigidbody>();
        Box(car, 3, 1, 5, 9);
        return s;
    }

    /// <summary>
    /// The race, one builder for both vehicles. The track runs straight along z and is unrolled:
    /// a gap after the start ground, then two laps of checkpoints in racing order and a last 0.
    /// </summary>
    static void Race(int vehicle)
    {
        // The player at x 0 and the CPU cars at -12, 12, -24 and 24 all start on z 10, inside the
        // walls' inner faces at -44 and 44.
        CarScript car = Car<PlayerManager>("VehicleHandler", "Player", 0);
        GameObject player = car.gameObject;
        car.ralvaviaMode = true;
        // Only CPU 1 is made agressive.
        Car<AIManager>("CPU 1", "CPU", -12).GetComponent<AIManager>().agressive = true;
        Car<AIManager>("CPU 2", "CPU", 12);
        Car<AIManager>("CPU 3", "CPU", -24);
        Car<AIManager>("CPU 4", "CPU", 24);

        // Sources and clips in the order AudioHandler reads them.
        GameObject sound = Make("AudioHandler", 0, 1, 10, player);
        for (int i = 0; i < 14; i++) sound.AddComponent<AudioSource>();
        AudioHandler audio = sound.AddComponent<AudioHandler>();

        // The vehicle's animation controller beside AudioHandler, which its clips' events call: the
        // side dashes land with QBLand and each kit attaches with KitAttach at the clip's end.
        Animation animation = sound.AddComponent<Animation>();
        // Vehicle 1 and vehicle 2 use different dash clip names.
        foreach (string clip in vehicle == 1 ? new[] { "quickBoostLeft", "quickBoostRight" } : new[] { "Vehicle02_QBLeft", "Vehicle02_QBRight" })
        {
            animation.AddClip(clip, 1);
            // Clip and event are both at 1 s, so at speed 1 the event fires in the Animation.Step
            // that reaches the end, the same step that stops the clip and sets its time back to 0.
            // SendMessage reaches the scripts on this object, which is why the Animation sits with
            // AudioHandler.
            animation.AddEvent(clip, 1, "QBLand");
        }
        for (int i = 1; i <= 4; i++)
        {
            // For vehicle 2 and i 3 this is "Vehicle02EXOKit03Anim".
            string kit = "Vehicle0" + vehicle + "EXOKit0" + i + "Anim";
            animation.AddClip(kit, 1);
            animation.AddEvent(kit, 1, "KitAttach");
        }
        MonoBehaviour anim = vehicle == 1 ? (MonoBehaviour)sound.AddComponent<Vehicle1AnimController>() : sound.AddComponent<Vehicle2AnimController>();
        foreach (var field in anim.GetType().GetFields())
            if (field.FieldType == typeof(GameObject))
                field.SetValue(anim, field.Name == "car" ? player : Show(Make(field.Name, 0, 1, 10, player), Mat("exoKit")));
        // The music lasts 180 s, so a source playing it reports isPlaying for 180 s of unscaled
        // time.
        audio.music = Clips("music", 1, 180);
        audio.engine = Clips("engine", 8, 2);
        audio.impacts = Clips("impacts", 1);
        audio.tires = Clips("tires", 1);
        audio.cheers = Clips("cheers", 1);
        audio.boosts = Clips("boosts", 1);
        audio.brake = Clip("brake");
        audio.gearShifts = Clips("gearShifts", 1);
        audio.exoKits = Clips("exoKits", 8);
        audio.mach1 = Clips("mach1", 1);
        audio.quickBoost = Clips("quickBoost", 8);
        audio.windRushes = Clips("windRushes", 3);
        audio.raceStartAndEnd = Clips("raceStartAndEnd", 4);
        audio.scrapes = Clip("scrapes");

        // A child of the player at its own position, so it moves with the car.
        GameObject pivot = Make("CameraTarget", 0, 1, 10, player);
        // The chassis is not parented to the car; SmoothVehicleChassis gets the player's transform
        // as target. Its four wheels sit 1.5 to each side and 1.5 before and behind z 10.
        GameObject chassis = Make("Chassis", 0, 0, 10);
        chassis.AddComponent<SmoothVehicleChassis>().target = player.transform;
        foreach (float x in new[] { -1.5f, 1.5f })
            foreach (float z in new[] { 8.5f, 11.5f })
                Make("Wheel", x, 0, z, chassis).AddComponent<WheelTurn>();
        // 2.5 behind the car's centre along z.
        Show(Make("LightFlare", 0, 1, 7.5f, player), Mat("lightFlare")).AddComponent<LightFlareOpacity>();

        // The chase camera starts where it follows the car from: 12 back and 3 up.
        GameObject cam = Make("Main Camera", 0, 4, -2);
        cam.tag = "MainCamera";
        // Aimed once at the pivot while the scene is built, before any script runs.
        cam.transform.LookAt(pivot.transform);
        cam.AddComponent<Camera>();
        SmoothFollow_Camera follow = cam.AddComponent<SmoothFollow_Camera>();
        follow.target = pivot.transform;
        follow.car = player.transform;
        cam.AddComponent<Shake>();
        cam.AddComponent<Vignetting>();
        cam.AddComponent<BloomAndLensFlares>();
        cam.AddComponent<DesaturateEffect>();
        cam.AddComponent<RadialBlur>();
        cam.AddComponent<DepthOfFieldScatter>();

        LightFlareHorizon horizon = Show(Make("HorizonFlare"), Mat("horizonFlare")).AddComponent<LightFlareHorizon>();
        horizon.target = player.transform;
        horizon.cam = cam.transform;
        horizon.heightOffset = 20;
        horizon.depthOffset = 300;
        // The speed lines are a child of the camera, with a Speedlines script pointed at the
        // player.
        Particles("Particle_SpeedLines", cam).gameObject.AddComponent<Speedlines>().car = player;

        // Ground: the start ground joins the track's layer 8 at go; a gap of 12 follows it.
        GameObject start = Show(Make("StartGround", 0, -0.5f, 5), Mat("ground"));
        // 70 deep around z 5, the start ground spans z -30 to 40; the track, 2248 long around
        // 1176, spans 52 to 2300, which leaves the gap of 12.
        Box(start, 100, 1, 70, 0);
        Box(Show(Make("Track", 0, -0.5f, 1176), Mat("ground")), 100, 1, 2248, 8);
        // Walls with their inner faces at x -44 and 44, thicker and taller than a car moves in a step.
        Box(Show(Make("WallLeft", -54, 1, 1135), Mat("wall")), 20, 20, 2330, 10);
        Box(Show(Make("WallRight", 54, 1, 1135), Mat("wall")), 20, 20, 2330, 10);
        // A trigger without a renderer down the middle of the track, on layer 12.
        Box(Make("PathMarker", 0, 1, 1135), 1, 2, 2330, 12, true);
        int[] ids = { 0, 1, 50, 100, 150, 200, 283, 284 };
        int[] at = { 0, 100, 250, 400, 550, 700, 850, 950 };
        for (int lap = 0; lap < 2; lap++)
            for (int i = 0; i < ids.Length; i++) Checkpoint(ids[i], 60 + lap * 1000 + at[i]);
        Checkpoint(0, 2060);

        foreach (float z in new[] { 110, 420, 1330, 1720 }) Obstacle("Obstacle", z, player).AddComponent<ObjectImpactHandler>();
        Obstacle("PersistentObstacle", 600, player).AddComponent<ObjectImpactHandler_Persistent>();
        // The trigger holds the wall with room before and after it.
        GameObject reverse = Make("ReverseWallTrigger", 35, 1, 735);
        // 60 long around z 735, the trigger covers 705 to 765; 16 wide around x 35 it covers 27 to
        // 43, as the 2-thick wall does, so the wall closes only the right side and x -44 to 27
        // stays open.
        Box(reverse, 16, 6, 60, 0, true);
        GameObject block = Show(Make("ReverseWall", 35, 1, 735), Mat("wall"));
        Box(block, 16, 6, 2, 10);
        ReverseWall reverseWall = reverse.AddComponent<ReverseWall>();
        reverseWall.player = player.collider;
        reverseWall.wall = block;
        GameObject cave = Make("Cave", -35, 1, 900);
        // The cave trigger covers x -43 to -27 and z 850 to 950; its reverb script is given the
        // AudioHandler object.
        Box(cave, 16, 10, 100, 0, true);
        cave.AddComponent<Cave_ReverbZone>().source = sound;
        GameObject crowd = Make("Crowd", 60, 0, 60);
        // The crowd's source plays its loop from load, as the engine's does.
        AudioSource cheer = crowd.AddComponent<AudioSource>();
        // With loop set, Play gives the source no end time, so isPlaying stays true whatever the
        // clip's length.
        cheer.clip = Clip("crowdCheer", 10);
        cheer.loop = true;
        cheer.Play();
        crowd.AddComponent<CrowdCheerLoop>().vehicle = player;
        Show(Make("LaserCircle", 0, 10, 400), Mat("laser")).AddComponent<LaserCircleRotate>().rotationalSpeed = 90;
        // Seen 8 right and 4 up of the view's centre at the start: Mouse=8,4.
        GameObject drag = Show(Make("DragBox"), Mat("crate"));
        // Camera.WorldToScreenPoint gives a point in the camera's own axes, so this box reads as
        // screen (8, 4) at depth 20 until the camera moves.
        drag.transform.position = cam.transform.TransformPoint(8, 4, 20);
        Box(drag, 2, 2, 2, 0);
        drag.AddComponent<DragTransform>();

        // The HUD is built last, once the player, the sound object, the camera and the start
        // ground exist.
        Hud(player, sound, cam, start);
    }

    static void Checkpoint(int id, float z)
    {
        GameObject o = Show(Make("checkPoint", 0, 1, z), Mat("checkpoint"));
        // As wide as the track, 6 high and 10 deep.
        Box(o, 100, 6, 10, 0, true);
        o.AddComponent<positionTrigger>().id = id;
    }

    static GameObject Obstacle(string name, float z, GameObject player)
    {
        GameObject o = Show(Make(name, 0, 1, z), Mat("obstacle"));
        // A 4 by 2 by 4 trigger on layer 11; the particle system and the source sit on the
        // obstacle itself.
        Box(o, 4, 2, 4, 11, true);
        o.AddComponent<ParticleSystem>();
        o.AddComponent<AudioSource>();
        ObstacleTextureBlend blend = o.AddComponent<ObstacleTextureBlend>();
        blend.car = player.transform;
        blend.flyby = Clip("flyby", 2);
        return o;
    }

    static void Hud(GameObject player, GameObject sound, GameObject cam, GameObject start)
    {
        GameObject o = Make("HUD");
        HUD_Main hud = o.AddComponent<HUD_Main>();
        hud.car = player;
        hud.audioSource = sound;
        hud.listener = cam;
        // Each text is a shown child of HUD, so Program lists it while its renderer is enabled.
        hud.speedometerText = Text("HUD_Speed", o).gameObject;
        hud.positionText = Text("HUD_Position", o).gameObject;
        hud.lapText = Text("HUD_Lap", o).gameObject;
        hud.timeText = Text("HUD_Time", o).gameObject;
        hud.raceEndPosition = Text("RaceEnd_Position", o).gameObject;
        hud.raceEndComment = Text("RaceEnd_Comment", o).gameObject;
        hud.raceEndTime = Text("RaceEnd_Time", o).gameObject;
        // The count materials have names other than countdown, so a swap to any of them shows in
        // the report; pauseMaterial is named pause like PauseMenu's own material, so a swap to it
        // does not.
        hud.countdown = Show(Make("Countdown", 0, 0, 0, o), Mat("countdown")).transform;
        hud.pauseMenu = Show(Make("PauseMenu", 0, 0, 0, o), Mat("pause")).transform;
        hud.startGround = start;
        hud.pauseMaterial = Mat("pause");
        hud.raceEndMenu = Mat("raceEnd");
        hud.count1Mat = Mat("count1");
        hud.count2Mat = Mat("count2");
        hud.count3Mat = Mat("count3");
        hud.countGoMat = Mat("countGo");
        hud.kit1ChargeMaterial = Mat("kit1Charge");
        hud.kit2ChargeMaterial = Mat("kit2Charge");
        hud.kit3ChargeMaterial = Mat("kit3Charge");
        hud.kit4ChargeMaterial = Mat("kit4Charge");
        hud.kit1CompleteMaterial = Mat("kit1Complete");
        hud.kit2CompleteMaterial = Mat("kit2Complete");
        hud.kit3CompleteMaterial = Mat("kit3Complete");
        hud.kit4CompleteMaterial = Mat("kit4Complete");
        // These four are not given to any field here; only their names, Kit_1_Charging to
        // Kit_4_Charging, lead to them.
        for (int i = 1; i <= 4; i++) Show(Make("Kit_" + i + "_Charging", 0, 0, 0, o), Mat("kit"));
        // No Camera component and no MainCamera tag, so Camera.main stays the chase camera.
        GameObject hudCam = Make("HUD Camera");
        hudCam.AddComponent<Vignetting>();
        hudCam.AddComponent<HUD_Cam>().car = player;
        Make("HUD_Speedometer_Needle", 0, 0, 0, o).AddComponent<HUD_Speedometer_Needle>().car = player;
    }

    /// <summary>The menu: its camera, slates, look-at target and the two menu cars.</summary>
    static void MainMenu()
    {
        GameObject menuCar1 = Make("MenuVehicle1", 3, 0, 0);
        GameObject menuCar2 = Make("MenuVehicle2", -3, 0, 0);
        // Wheels go 1 to each side of each car's x and 1.5 before and behind z 0, in world
        // coordinates.
        foreach (GameObject menuCar in new[] { menuCar1, menuCar2 })
        {
            menuCar.AddComponent<MainMenuCarShake>();
            foreach (float x in new[] { -1f, 1f })
                foreach (float z in new[] { -1.5f, 1.5f })
                    Make("Wheel", menuCar.transform.position.x + x, 0, z, menuCar).AddComponent<WheelTurnMenu>();
        }

        // Starts at CameraPos1, 6 behind and 1.5 above menu car 1.
        GameObject cam = Make("MainMenuCamera", 3, 1.5f, -6);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        for (int i = 0; i < 4; i++) cam.AddComponent<AudioSource>();
        cam.AddComponent<BloomAndLensFlares>().bloomThreshhold = 0.1f;
        MainMenuCam menu = cam.AddComponent<MainMenuCam>();
        // Starts at menu car 1's position.
        GameObject look = Make("LookAtTarget", 3, 0, 0);
        MainMenuLookAtTarget lookAt = look.AddComponent<MainMenuLookAtTarget>();
        lookAt.cam = cam;
        lookAt.pos1 = menuCar1.transform;
        lookAt.pos2 = menuCar2.transform;
        menu.lookTarget = look.transform;
        menu.pos1 = Make("CameraPos1", 3, 1.5f, -6).transform;
        menu.pos2 = Make("CameraPos2", -3, 1.5f, -6).transform;
        // These menu parts are children of the camera, so they move when it moves.
        menu.controlAndCreditSlate = Show(Make("ControlAndCreditSlate", 0, 0, 1, cam), Mat("slateTint")).transform;
        menu.logoElement = Show(Make("Logo", 0, 0, 1, cam), Mat("logo")).transform;
        // Both arrow renderers share this one material: an edit through sharedMaterial reaches
        // both, while renderer.material first gives that renderer its own copy.
        Material arrows = Mat("arrows");
        menu.leftArrows = Show(Make("LeftArrows", 0, 0, 1, cam), arrows).transform;
        menu.rightArrows = Show(Make("RightArrows", 0, 0, 1, cam), arrows).transform;
        menu.controlsMat = Mat("controls");
        menu.creditsMat = Mat("credits");
        menu.buttonRace = Show(Make("ButtonRace", 0, 0, 1, cam), Mat("buttonRace")).transform;
        menu.buttonControls = Show(Make("ButtonControls", 0, 0, 1, cam), Mat("buttonControls")).transform;
        menu.buttonCredits = Show(Make("ButtonCredits", 0, 0, 1, cam), Mat("buttonCredits")).transform;
        menu.buttonQuit = Show(Make("ButtonQuit", 0, 0, 1, cam), Mat("buttonQuit")).transform;
        // Named like the buttons' starting materials, so the report sees a swap to a hover
        // material and back, but not one from the starting material to its normal one.
        menu.buttonRaceNormal = Mat("buttonRace");
        menu.buttonControlsNormal = Mat("buttonControls");
        menu.buttonCreditsNormal = Mat("buttonCredits");
        menu.buttonQuitNormal = Mat("buttonQuit");
        menu.buttonRaceHover = Mat("buttonRaceHover");
        menu.buttonControlsHover = Mat("buttonControlsHover");
        menu.buttonCreditsHover = Mat("buttonCreditsHover");
        menu.buttonQuitHover = Mat("buttonQuitHover");
        menu.music = Clip("menuMusic", 180);
        menu.engines = Clips("menuEngine", 2, 2);
        menu.soundEffects = Clips("menuEffect", 4);

        MainMenuSlates slates = Make("MainMenuSlates").AddComponent<MainMenuSlates>();
        slates.slate1Material = Mat("slate1");
        slates.slate2Material = Mat("slate2");
        slates.menuLayer1 = Show(Make("MenuLayer1", 0, 0, 0.5f, cam), Mat("slate1")).transform;
        // The second layer starts black, the first with a material named like slate1Material.
        slates.menuLayer2 = Show(Make("MenuLayer2", 0, 0, 0.6f, cam), Mat("black")).transform;
    }
}
