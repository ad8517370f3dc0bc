/*
 * Drives the race scene with input lines through Play and checks what the cars, HUD and result
 * screen then show. The tests cover speed and the jump, lap and checkpoint counting, places and
 * end sounds, computer steering and dashes, obstacles, impacts, walls and scraping, triggers that
 * answer only the player, and the draggable crate. State is read by object name, and private
 * fields are read through reflection. Several tests write PlayerManager's static fields directly
 * to force a checkpoint or a lap count.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The race jobs that run through the physics stand-in.</summary>
public class RaceTests
{
    static CarScript Player { get { return Play.Get<CarScript>("VehicleHandler"); } }
    /// <summary>
    /// Every object tagged CPU, in the engine's object order; the tests index the first two by that
    /// order.
    /// </summary>
    static List<CarScript> Computers { get { return Engine.Objects.Where(o => o.tag == "CPU").Select(o => o.GetComponent<CarScript>()).ToList(); } }
    static string Text(string name) { return Play.Get<TextMesh>(name).text; }
    /// <summary>
    /// An unknown field name makes GetField return null, so the GetValue call then throws.
    /// </summary>
    static object Private(object o, string field) { return o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }
    static bool Has(CarScript car, int effect) { return car.CheckStatus(effect); }
    /// <summary>
    /// Effect numbers for CheckStatus; BuildTests sees them as bit positions of status, 1 &lt;&lt;
    /// 0 for a slow and 1 &lt;&lt; 1 for the shield.
    /// </summary>
    const int Slowed = 0, Immune = 1, Scrape = 2;

    static void Place(CarScript car, float x, float z) { car.transform.position = new Vector3(x, 1, z); }

    [Fact]
    public void DrivingHoversSpeedsUpTurnsAndFliesTheGap()
    {
        CarScript car = Play.Race();
        Play.Run("60 Trigger=-1");
        float z1 = car.transform.position.z;
        Play.Run("10 Trigger=-1");
        float step1 = car.transform.position.z - z1;
        Play.Run("10 Trigger=-1");
        // The distance from z1 less step1 is the second ten-step stretch; it must be longer than
        // the first, so the car is still gaining speed.
        Assert.True(car.transform.position.z - z1 - step1 > step1);
        Assert.Equal(1, car.transform.position.y, 3);

        float cameraY = Camera.main.transform.position.y, lowest = cameraY;
        bool flew = false;
        // Steps one at a time past z 55, noting whether the car ever left the ground and the
        // lowest camera height while it was airborne; the clamp floors that minimum at -10.
        while (car.transform.position.z < 55)
        {
            Play.Run("1 Trigger=-1");
            flew |= car.noGround;
            if (car.noGround) lowest = Mathf.Clamp(Camera.main.transform.position.y, -10, lowest);
        }
        Assert.True(flew);
        Assert.True(lowest < cameraY - 1);
        Assert.False(car.noGround);
        Assert.True(Shake.shakeInt > 40);

        Play.Run("30 Trigger=-1 Horizontal=1");
        Assert.InRange(car.transform.localEulerAngles.y, 10, 90);
        Assert.True(car.transform.position.x > 0);
    }

    [Fact]
    public void TwoLapsOfCheckpointsEndTheRaceOnTheResultScreen()
    {
        Play.Load("RenvevikTestingScene");
        Play.Run("400");
        var checkpoints = new List<int>();
        var laps = new List<string>();
        var places = new HashSet<string>();
        int finish = -1;
        // Runs up to 1600 steps; checkpoints and lap text are kept only when they change, so the
        // lists hold the order of passages, while places gathers every position text shown.
        for (int i = 0; i < 1600 && !PlayerManager.endOfRace; i++)
        {
            Play.Run("1 Trigger=-1");
            if (checkpoints.Count == 0 || checkpoints.Last() != PlayerManager.lastPlayerCheckpoint) checkpoints.Add(PlayerManager.lastPlayerCheckpoint);
            if (laps.Count == 0 || laps.Last() != Text("HUD_Lap")) laps.Add(Text("HUD_Lap"));
            places.Add(Text("HUD_Position"));
        }
        // Starting from -2, each lap runs through 0 to 284 and back to 0, twice over.
        Assert.Equal(new[] { -2, 0, 1, 50, 100, 150, 200, 283, 284, 0, 1, 50, 100, 150, 200, 283, 284, 0 }, checkpoints);
        Assert.Equal(new[] { "1/2", "2/2" }, laps);
        Assert.True(places.Count >= 3);

        finish = PlayerManager.positionOfPlayer;
        Play.Run("1");
        // positionOfPlayer counts from 0, so 0 reads 1st; a finish of 0 to 2 expects end sound 2
        // and any lower place sound 3.
        string place = new[] { "1st", "2nd", "3rd", "4th", "5th" }[finish];
        Assert.Equal(place, Text("RaceEnd_Position"));
        Assert.Equal(place, Text("HUD_Position"));
        Assert.True(GameObject.Find("RaceEnd_Comment").renderer.enabled);
        Assert.NotEqual("NO DATA", Text("RaceEnd_Comment"));
        Assert.Equal("raceEnd", GameObject.Find("PauseMenu").renderer.sharedMaterial.name);
        string time = Text("RaceEnd_Time");
        Play.Run("60");
        // Sixty steps later the HUD still shows the finish time, so the clock stopped at the end.
        Assert.Equal(time, Text("HUD_Time"));
        Assert.Single(Play.Log, "sound raceStartAndEnd_" + (finish <= 2 ? 2 : 3) + " on AudioHandler");

        foreach (AIManager ai in Computers.Select(c => c.GetComponent<AIManager>())) Assert.Equal(2, Private(ai, "lapsTraveled"));
        Play.Run("1 Back");
        Assert.Equal("ReloadVehicle1", Application.loadedLevelName);
    }

    [Fact]
    public void PlacesFromFourthDownAreRedWithTheOtherEndSound()
    {
        Play.Load("RenvevikTestingScene");
        Play.Run("460");
        Assert.Equal(4, PlayerManager.positionOfPlayer);
        // After 460 steps the player is last of five; setting the lap count to 2 ends the race on
        // the next steps.
        PlayerManager.lapsTraveledByPlayer = 2;
        Play.Run("2");
        Assert.Equal("5th", Text("RaceEnd_Position"));
        Assert.Equal("Not fast enough!", Text("RaceEnd_Comment"));
        Assert.Equal(Color.red.ToString(), GameObject.Find("RaceEnd_Position").renderer.material.GetColor("_Color").ToString());
        Assert.Contains("sound raceStartAndEnd_3 on AudioHandler", Play.Log);
        Play.Run("1 PadHorizontal=-1");
        Assert.Contains("Pressed Quit", Play.Log);
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void LapsCountOnlyThroughTheirGates()
    {
        Play.Load("RenvevikTestingScene");
        Play.Run("2");
        AIManager ai = Computers[0].GetComponent<AIManager>();
        // Each value holds for one step. Only the pass from 284 to 0 may add a lap; the jump from
        // 150 to 0 and the step back from 1 to 0 add none.
        foreach (int id in new[] { 150, 0, 284, 0, 1, 0 })
        {
            ai.myLastCheckpoint = id;
            Play.Run("1");
        }
        Assert.Equal(1, Private(ai, "lapsTraveled"));

        // The player's run ends 283, 150, 0, a path that skips gate 284, so that last 0 adds no
        // lap either.
        foreach (int id in new[] { 284, 0, 1, 0, 283, 150, 0 })
        {
            PlayerManager.lastPlayerCheckpoint = id;
            Play.Run("1");
        }
        Assert.Equal(1, PlayerManager.lapsTraveledByPlayer);
    }

    [Fact]
    public void ComputerCarsSteerByPathAndWallsPaceToThePlayerAndDash()
    {
        Play.Load("RenvevikTestingScene");
        Play.Run("400");
        List<CarScript> cpus = Computers;
        InputManager left = cpus[0].GetComponent<AIManager>();
        Assert.Equal(1.2f, left.horizontalAxis, 3);
        Play.Run("30");
        // Leaving checkpoint 0 two ahead of the player (-2), they ease off.
        Assert.Equal(-1f / 3, left.gasAxis, 3);

        bool dashed = false;
        for (int i = 0; i < 300; i++)
        {
            Play.Run("1 Trigger=-1");
            // A dash shows as the cooldown falling more than a second below the recharge time; the
            // second car's cooldown must stay full on every step, so it never dashes.
            dashed |= cpus[0].quickBoostCoolDown < cpus[0].QBrecharcheTime - 1;
            Assert.Equal(cpus[1].QBrecharcheTime, cpus[1].quickBoostCoolDown);
        }
        Assert.True(dashed);

        // With the path marker's collider off, the car placed at x -40 and facing straight ahead
        // must steer right, and at 40 it must steer left.
        GameObject.Find("PathMarker").collider.enabled = false;
        Place(cpus[1], -40, cpus[1].transform.position.z);
        cpus[1].transform.rotation = Quaternion.identity;
        Play.Run("2 Trigger=-1");
        Assert.True(cpus[1].GetComponent<AIManager>().horizontalAxis > 0.5f);
        Place(cpus[1], 40, cpus[1].transform.position.z);
        Play.Run("2 Trigger=-1");
        Assert.True(cpus[1].GetComponent<AIManager>().horizontalAxis < -0.5f);

        // Behind a car, past the walls' end, the computer steers the same whatever the player holds.
        Place(cpus[0], 0, 2400);
        Place(cpus[1], 0, 2420);
        cpus[0].transform.rotation = cpus[1].transform.rotation = Quaternion.identity;
        Play.Run("2 Trigger=-1 Horizontal=1");
        Assert.True(cpus[0].output.frontVehicle);
        float steer = left.horizontalAxis;
        Play.Run("2 Trigger=-1 Horizontal=-1");
        Assert.Equal(steer, left.horizontalAxis, 3);
    }

    [Fact]
    public void ObstaclesHitTheCarShakeForThePlayerAndBlendWithDistance()
    {
        Play.Load("RenvevikTestingScene");
        GameObject[] obstacles = Engine.Objects.Where(o => o.name == "Obstacle").ToArray();
        GameObject first = obstacles[0], hit = obstacles[1];
        Material blend = hit.renderer.material;
        Play.Run("400");
        CarScript car = Player;
        float shakeWhenComputerHit = -1, blendFar = -1;
        while (hit.renderer.enabled)
        {
            Play.Run("1 Trigger=-1");
            // Records the shake once, at the first step where the first obstacle is destroyed or
            // hidden; a destroyed Unity object tests false.
            if ((!first || !first.renderer.enabled) && shakeWhenComputerHit < 0) shakeWhenComputerHit = Shake.shakeInt;
            float distance = hit.transform.position.z - car.transform.position.z;
            // Blend is sampled while the obstacle is 60 to 90 ahead, where it must lie between 0
            // and 1; by the hit it reaches 1.
            if (distance > 60 && distance < 90) blendFar = blend.GetFloat("_Blend");
        }
        Assert.InRange(shakeWhenComputerHit, 0, 5);
        Assert.True(blendFar > 0 && blendFar < 1);
        Assert.Equal(1, blend.GetFloat("_Blend"));
        Assert.True(Shake.shakeInt > 80);
        Assert.True(hit.GetComponent<ParticleSystem>().isPlaying);
        // The shield rather than the slow means the hit cost a kit, matching the rule in
        // BuildTests.
        Assert.True(Has(car, Immune));
        Assert.Single(Play.Log, "sound flyby on Obstacle");
        // After 30 more steps the flyby sound has stopped but the obstacle still exists; after 65
        // the shield is over and both obstacles are gone.
        Play.Run("30 Trigger=-1");
        Assert.False(hit.GetComponent<AudioSource>().isPlaying);
        Assert.True(hit);
        Play.Run("35 Trigger=-1");
        Assert.False(Has(car, Immune));
        Assert.False(hit);
        Assert.False(first);
    }

    [Fact]
    public void OnlyThePersistentObstacleHitsOnEveryEntry()
    {
        CarScript car = Play.Race();
        GameObject single = Engine.Objects.Where(o => o.name == "Obstacle").ElementAt(1);
        foreach (GameObject obstacle in new[] { single, GameObject.Find("PersistentObstacle") })
        {
            float z = obstacle.transform.position.z;
            for (int entry = 0; entry < 2; entry++)
            {
                // Kits are emptied so that a hit slows instead of shielding; waiting 130 steps 20
                // back outlasts the slow, so each entry starts clean.
                car.currentEXOKIT = 0;
                Place(car, 0, z);
                Play.Run("2");
                // The first entry slows the car at both obstacles; the second entry slows it only
                // at the persistent one.
                Assert.Equal(entry == 0 || obstacle != single, Has(car, Slowed));
                Place(car, 0, z - 20);
                Play.Run("130");
                Assert.False(Has(car, Slowed));
            }
        }
        Assert.True(GameObject.Find("PersistentObstacle"));
    }

    [Fact]
    public void ImpactsSlowForTwoSecondsOrCostAKitAndShieldForOne()
    {
        Play.Load("RenvevikTestingScene");
        Play.Run("2");
        CarScript car = Player;
        car.impact();
        Assert.True(Has(car, Slowed));
        // The slow is still on 115 steps after the impact and gone by 125; further down, the
        // shield is on at 55 steps and gone by 65.
        Play.Run("115");
        Assert.True(Has(car, Slowed));
        Play.Run("10");
        Assert.False(Has(car, Slowed));

        car.currentEXOKIT = 2;
        car.impact();
        Assert.Equal(1, car.currentEXOKIT);
        Play.Run("55");
        Assert.True(Has(car, Immune));
        Play.Run("10");
        Assert.False(Has(car, Immune));
    }

    [Fact]
    public void WallsHoldThePlayerOnTheTrackScrapingAndSlowedWithSparksOnTheNearSide()
    {
        CarScript car = Play.Race();
        Play.Run("600 Trigger=-1");
        Play.Run("70 Trigger=-1 Horizontal=1");
        // Steering into the wall pins x at 42.5, the same bound the loop below holds on both sides
        // for the rest of the race.
        Assert.Equal(42.5f, car.transform.position.x, 1);
        Assert.True(Has(car, Scrape));
        Assert.True(car.rightSparks.isPlaying);
        Assert.False(car.leftSparks.isPlaying);
        float before = car.speed;
        Play.Run("6 Trigger=-1");
        Assert.True(car.speed < before);
        Play.Run("60 Trigger=-1 Horizontal=-1");
        // Steering away and dashing off the wall stops both spark effects within ten steps.
        Play.Run("1 Trigger=-1 Fire3");
        Play.Run("10 Trigger=-1");
        Assert.False(car.rightSparks.isPlaying || car.leftSparks.isPlaying);
        while (!PlayerManager.endOfRace)
        {
            Play.Run("10 Trigger=-1");
            Assert.InRange(car.transform.position.x, -42.5f, 42.5f);
        }
    }

    [Fact]
    public void ScrapeLastsHalfASecondPastTheLastContactAndComputersMakeNoSparks()
    {
        Play.Load("RenvevikTestingScene");
        Play.Run("2");
        CarScript cpu = Computers[0];
        // At x -43 the car is past the 42.5 wall and in contact at once, yet a computer car shows
        // no sparks.
        Place(cpu, -43, 300);
        Play.Run("3");
        Assert.True(Has(cpu, Scrape));
        Assert.False(cpu.leftSparks.isPlaying || cpu.rightSparks.isPlaying);
        Place(cpu, -10, 300);
        // Moved clear to -10, it still scrapes 27 steps later and has stopped by 33.
        Play.Run("27");
        Assert.True(Has(cpu, Scrape));
        Play.Run("6");
        Assert.False(Has(cpu, Scrape));
    }

    [Fact]
    public void TriggersBesideTheTrackAnswerThePlayerOnly()
    {
        CarScript car = Play.Race(), cpu = Computers[0];
        Collider wall = GameObject.Find("ReverseWall").collider;
        AudioHandler audio = Play.Get<AudioHandler>("AudioHandler");
        // The lane at z 715 turns the wall off and z 900 sets the cave flag, but only for the
        // player: with the computer car in either spot, nothing changes.
        Place(cpu, 35, 715);
        Place(car, -35, 900);
        Play.Run("2");
        Assert.True(wall.enabled);
        Assert.True((bool)Private(audio, "inCave"));
        Place(cpu, -35, 900);
        Place(car, 35, 715);
        Play.Run("2");
        Assert.False(wall.enabled);
        Assert.False((bool)Private(audio, "inCave"));
        Place(car, 0, 500);
        Play.Run("2");
        Assert.True(wall.enabled);

        // Along the reverse wall's lane the player goes through it, and a computer car is held.
        Play.Run("300 Trigger=-1");
        Place(car, 35, 650);
        Play.Run("100 Trigger=-1");
        Assert.True(car.transform.position.z > 740);
        Assert.Equal(35, car.transform.position.x, 1);
        Place(car, 0, 1300);
        Place(cpu, 35, 726);
        cpu.transform.rotation = Quaternion.identity;
        Play.Run("10 Trigger=-1");
        // Placed at 726 facing ahead, the computer car is held at 731.5 against the wall and
        // scrapes.
        Assert.Equal(731.5f, cpu.transform.position.z, 1);
        Assert.True(Has(cpu, Scrape));
    }

    [Fact]
    public void TheCrateFollowsTheMouseWhileTheButtonIsHeld()
    {
        Play.Load("RenvevikTestingScene");
        Transform crate = GameObject.Find("DragBox").transform;
        Camera cam = Camera.main;
        Play.Run("1 Mouse0 Mouse=7,3");
        Vector3 grabbed = cam.WorldToScreenPoint(crate.position);
        Play.Run("1 Mouse0 Mouse=9,6");
        Vector3 moved = cam.WorldToScreenPoint(crate.position) - grabbed;
        // Dragging moves the crate on screen by the same 2 and 3 as the pointer.
        Assert.Equal(2, moved.x, 1);
        Assert.Equal(3, moved.y, 1);
        Play.Run("1 Mouse=20,20");
        Play.Run("1 Mouse=30,20");
        // With the button up the crate stops tracking the pointer: its screen x is 10 while the
        // pointer moves to 30.
        Assert.Equal(10, cam.WorldToScreenPoint(crate.position).x, 3);
    }
}
