/*
 * Checks game rules by calling methods straight on objects built in code, with no scene loaded and
 * no frames run. It covers the motion-vector material's shader, what an impact does to kits and
 * status, and how a computer car ranks against the player.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Rules that need no frame loop, through the game's classes on stand-in objects.</summary>
public class BuildTests
{
    [Fact]
    public void MotionVectorMaterialUsesTheMotionVectorShader()
    {
        Material material = MotionVectorMaterialFactory.NewMaterial();
        Assert.Equal("Hidden/Motion Vectors", material.shader.name);
    }

    static CarScript Car()
    {
        CarScript car = new GameObject("car").AddComponent<CarScript>();
        // One particle system serves as all four impact pieces, so an impact can play any of them;
        // the starting cooldown of 1.5 is what the impact test sees fall to 0.5.
        car.impactPiece01 = car.impactPiece02 = car.impactPiece03 = car.impactPiece04 = car.gameObject.AddComponent<ParticleSystem>();
        car.timeUntilNextKit = 2;
        car.EXOKITcoolDown = 1.5f;
        return car;
    }

    [Fact]
    public void ImpactCostsAKitAndShieldsOrSlowsAndIsIgnoredWhileEitherHolds()
    {
        CarScript car = Car();
        car.currentEXOKIT = 2;
        car.impact();
        Assert.Equal(1, car.currentEXOKIT);
        Assert.Equal(0.5f, car.EXOKITcoolDown);
        // Status is a bit set: bit 1 is the shield after a kit is spent, and bit 0 is the slow
        // when there is no kit to spend.
        Assert.Equal(1 << 1, car.status);
        car.impact();
        Assert.Equal(1, car.currentEXOKIT);
        Assert.Equal(0.5f, car.EXOKITcoolDown);
        Assert.True(car.impactPiece01.isPlaying);

        car = Car();
        car.impact();
        Assert.Equal(1 << 0, car.status);
        car.currentEXOKIT = 3;
        car.impact();
        Assert.Equal(3, car.currentEXOKIT);
        Assert.Equal(1 << 0, car.status);
    }

    static bool Ahead(int aiLaps, int aiCheckpoint, int playerLaps, int playerCheckpoint)
    {
        AIManager ai = new GameObject("ai").AddComponent<AIManager>();
        // The laps and the result are private fields reached by reflection; the player's figures
        // are static, so each call sets both before ranking.
        typeof(AIManager).GetField("lapsTraveled", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ai, aiLaps);
        ai.myLastCheckpoint = aiCheckpoint;
        PlayerManager.lapsTraveledByPlayer = playerLaps;
        PlayerManager.lastPlayerCheckpoint = playerCheckpoint;
        ai.rankPosition();
        return (bool)typeof(AIManager).GetField("aheadOfPlayer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ai);
    }

    [Fact]
    public void ComputerRanksByLapThenCheckpointAndLeadsOnATie()
    {
        Assert.True(Ahead(0, 100, 0, 50));
        Assert.False(Ahead(0, 50, 0, 100));
        // An equal lap and checkpoint counts as ahead, and a later lap outranks any checkpoint, as
        // 1 lap at checkpoint 0 beats 0 laps at 283.
        Assert.True(Ahead(1, 50, 1, 50));
        Assert.True(Ahead(1, 0, 0, 283));
        Assert.False(Ahead(0, 283, 1, 0));
    }
}
