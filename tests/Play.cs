using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Starts a scene as a fresh program would and runs input lines through the start.</summary>
static class Play
{
    public static readonly List<string> Log = new List<string>();

    public static void Load(string scene)
    {
        Scenes.Register();
        Log.Clear();
        Engine.Output = Log.Add;
        Engine.quitting = false;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        AudioListener.volume = 1;
        Shake.shakeInt = 0;
        MainMenuSlates.bloomOut = false;
        Engine.LoadLevel(scene);
    }

    /// <summary>The race scene run to go; answers the player's car.</summary>
    public static CarScript Race()
    {
        Load("RenvevikTestingScene");
        Run("400");
        return Get<CarScript>("VehicleHandler");
    }

    public static void Run(string line) { Assert.True(Program.Run(line)); }

    public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
