/*
 * Counts sounds through the log: every sound start is a line in Play.Log naming its clip. One test
 * follows the engine clip up and down its bands under held trigger input. The other times the
 * dash-landing sound from the Fire3 press and matches kit-attach sounds to the car's kits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The car's sound: the engine loop by rev band, the music volume and the sounds the animation events call.</summary>
public class AudioTests
{
    /// <summary>
    /// Keeps log lines that begin with "sound " plus the clip prefix and takes the second word, so
    /// "sound engine_2 on AudioHandler" gives "engine_2"; repeats stay, in log order.
    /// </summary>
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
        // The log is not cleared between runs, so each expected array repeats the earlier starts;
        // one start per band means the clip changes only when the band does.
        Assert.Equal(new[] { "engine_0", "engine_1", "engine_2", "engine_3" }, Started("engine"));
        Assert.Equal("engine_3", audio.engineSource.clip.name);
        Assert.True(audio.engineSource.isPlaying);
        Play.Run("600 Trigger=1");
        Assert.Equal(new[] { "engine_0", "engine_1", "engine_2", "engine_3", "engine_2", "engine_1", "engine_0" }, Started("engine"));
    }

    [Fact]
    public void DashLandingAndKitAttachSoundAtTheEndOfTheirClips()
    {
        CarScript car = Play.Race();
        AudioHandler audio = Play.Get<AudioHandler>("AudioHandler");
        // Moved off their defaults first, so the later checks of 0 and 1 show that the landing
        // sound reset them.
        audio.impactSource.pan = -1;
        audio.impactSource.panLevel = 0;
        Play.Run("60 Trigger=-1");
        Play.Run("1 Trigger=-1 Fire3");
        Play.Run("58 Trigger=-1");
        // Fire3 falls on step 61; the landing sound is absent 58 steps later and present within 2
        // more, so it starts 59 or 60 steps after the press.
        Assert.Empty(Started("quickBoost"));
        Play.Run("2 Trigger=-1");
        Assert.Contains(Assert.Single(Started("quickBoost")), new[] { "quickBoost_4", "quickBoost_5", "quickBoost_6", "quickBoost_7" });
        Assert.Equal(0, audio.impactSource.pan);
        Assert.Equal(1, audio.impactSource.panLevel);
        Assert.Equal(audio.quickBoostLandVolume, audio.impactSource.volume);

        Play.Run("240");
        Assert.Equal(3, car.currentEXOKIT);
        Assert.Equal(car.currentEXOKIT, Started("exoKits").Length);
        Assert.All(Started("exoKits"), clip => Assert.Contains(clip, new[] { "exoKits_6", "exoKits_7" }));
        Assert.Equal(audio.exoKitAttachVolume, audio.exoKitSource.volume);
        car.impact();
        Play.Run("120");
        Assert.Equal(3, Started("exoKits").Length);
    }
}
