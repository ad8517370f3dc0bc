using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The car's sound: the engine loop by rev band, the music volume and the animation event calls.</summary>
public class AudioTests
{
    static string[] Started(string clip) { return Play.Log.Where(l => l.StartsWith("sound " + clip)).Select(l => l.Split(' ')[1]).ToArray(); }

    [Fact]
    public void EngineLoopFollowsTheRevBandsOncePerChange()
    {
        Play.Load("RenvevikTestingScene");
        Play.Run("400");
        AudioHandler audio = Play.Get<AudioHandler>("AudioHandler");
        Assert.Equal(1, audio.musicSource.volume);
        Assert.Equal(new[] { "music_0" }, Started("music"));
        Assert.Equal(new[] { "engine_0" }, Started("engine"));
        Play.Run("600 Trigger=-1");
        Assert.Equal(new[] { "engine_0", "engine_1", "engine_2", "engine_3" }, Started("engine"));
        Assert.Equal("engine_3", audio.engineSource.clip.name);
        Assert.True(audio.engineSource.isPlaying);
        Play.Run("600 Trigger=1");
        Assert.Equal(new[] { "engine_0", "engine_1", "engine_2", "engine_3", "engine_2", "engine_1", "engine_0" }, Started("engine"));
    }

    [Fact]
    public void AnimationEventsPlayTheLandingAndKitClips()
    {
        Play.Load("RenvevikTestingScene");
        Play.Run("2");
        AudioHandler audio = Play.Get<AudioHandler>("AudioHandler");
        audio.impactSource.pan = -1;
        audio.impactSource.panLevel = 0;
        for (int i = 0; i < 60; i++)
        {
            audio.QBLand();
            audio.KitAttach();
        }
        Assert.Equal(new[] { "quickBoost_4", "quickBoost_5", "quickBoost_6", "quickBoost_7" }, Started("quickBoost").Distinct().OrderBy(c => c));
        Assert.Equal(new[] { "exoKits_6", "exoKits_7" }, Started("exoKits").Distinct().OrderBy(c => c));
        Assert.Equal(0, audio.impactSource.pan);
        Assert.Equal(1, audio.impactSource.panLevel);
        Assert.Equal(audio.quickBoostLandVolume, audio.impactSource.volume);
        Assert.Equal(audio.exoKitAttachVolume, audio.exoKitSource.volume);
    }
}
