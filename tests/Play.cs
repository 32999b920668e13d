using System;
using System.IO;
using System.Linq;
using SkyGameKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new launch of the example with no saved progress and the menu's defaults.
/// </summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        EventNoel.modePlay = 0;
        Upgrade.openLevel = 1;
        Upgrade.totalStars = 0;
        Upgrade.checkShowPopUpUpgrade = false;
        EndGameUI.playerHp = 100;
        EndGameUI.playerMaxHp = 60;
        EndGameUI.playerStar = 300;
        EndGameUI.acount1 = EndGameUI.acount2 = 0;
        UIManager.coutAds = 0;
        LevelManagerCore.Score = 0;
        LevelManagerCore.enemyKilled.Clear();
        LevelManagerCore.enemySpawned.Clear();
        Console.SetOut(output);
        Host.Boot();
    }

    protected string Log => output.ToString();
    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    protected static GameObject Named(string name) => Engine.objects.First(o => o.name == name);
    protected static bool Shown(string name) => Engine.objects.Any(o => o.name == name && o.activeInHierarchy);
    protected static string TextOf(string name) => Named(name).GetComponent<Text>().text;
    protected static int Stars => PersistentSingleton<GameData>.Instance.star;

    /// <summary>The Win scene after a level with that many enemies killed of those spawned.</summary>
    protected static void Win(int killed, int spawned)
    {
        Run("set LevelManagerCore.enemyKilled Alien " + killed, "set LevelManagerCore.enemySpawned Alien " + spawned, "load Win");
    }
}
