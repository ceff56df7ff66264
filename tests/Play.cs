/*
 * Resets the engine and seeds PlayerPrefs before each scenario, and sends commands to the host,
 * joining their outputs into one string. Test parallelization is turned off for the assembly so
 * that scenarios never overlap on the shared static state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the host's commands. The engine, PlayerPrefs and Global are static, so each test sets what it reads.
/// </summary>
static class Play
{
    public static string Run(params string[] commands)
    {
        return string.Concat(commands.Select(Program.Run));
    }

    public static void Menu(int gold, int owned = 0, int survival = 0)
    {
        Engine.Quit();
        PlayerPrefs.SetInt("Score", gold);
        PlayerPrefs.SetInt("MM", 1);
        PlayerPrefs.SetInt("survivalStatus", survival);
        // Index 0 is left alone; vehicles 1 to owned are marked bought and the rest are cleared.
        for (int i = 1; i < Global.ships.Length; i++)
        {
            PlayerPrefs.SetInt("store" + i, i <= owned ? 1 : 0);
        }
        Program.Start();
    }

    public static pPlayer Game(int gold = 0, string mode = "Play")
    {
        Menu(gold, 0, 1);
        // The Play button sits on the shop screen, so that mode goes through Shop first.
        if (mode == "Play")
        {
            Run("click Shop");
        }
        Run("click " + mode);
        return Object.FindObjectOfType<pPlayer>();
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
