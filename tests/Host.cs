using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh engine and builds the example's scenes.</summary>
public static class Host
{
    /// <summary>Empties the engine and the game's statics that outlive scenes, then registers the scenes.</summary>
    public static void Reset()
    {
        Engine.Reset();
        typeof(CoinSystem).GetField("inited", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        CoinSystem.Init();
        Scenes.Register();
    }

    /// <summary>Loads a scene and runs its first frames.</summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frames(2);
    }

    /// <summary>A match as the example's person of that index; with players above 1 a room is entered first.</summary>
    public static User Game(int person = 0, bool maniac = false, int players = 1)
    {
        Reset();
        if (players > 1)
            PhotonNetwork.EnterRoom(players);
        Scenes.UserInfo.Person = (maniac ? Scenes.Maniacs : Scenes.Survivors)[person];
        Scenes.UserInfo.ManiacMod = maniac;
        Load("Game");
        return User.Mine;
    }

    /// <summary>The chosen person's perk of type T.</summary>
    public static T Perk<T>() where T : Perk
    {
        return System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<T>(Scenes.UserInfo.Person.perks.ActivePerks));
    }

    public static void Frames(int count)
    {
        Program.Run(count);
    }

    public static void Seconds(float seconds)
    {
        Program.Run(Mathf.CeilToInt(seconds / Program.Frame));
    }

    /// <summary>Presses the local player's action for one frame.</summary>
    public static void Act()
    {
        Input.SetButton("Fire1", true);
        Frames(1);
        Input.SetButton("Fire1", false);
    }
}
