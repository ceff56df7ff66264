/*
 * Checks single game rules: the price comparison for vehicles, booster start and end effects, how
 * bandits pick spawn points, and how a reward ad treats an existing pause.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void AnExactBalanceBuysAVehicle()
    {
        Play.Menu(2000);
        Assert.Contains("[Play]", Play.Run("click Shop", "click Next", "click Buy", "show"));
        // The vehicle purchase accepts an equal balance, unlike the strictly greater check for
        // survival.
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void EachBoosterEndUndoesItsStart()
    {
        pPlayer player = Play.Game();
        WeaponController.Weapon weapon = player.weaponController.weapons[0];
        float energy = weapon.energy, speed = player.speedMov;
        // Booster 0 doubles weapon energy and booster 1 adds 10000 to speed; both are undone by
        // 1.2 s, and the later wait shows that the end does not run twice.
        player.SelectBooster(true, 0, 1f);
        player.SelectBooster(true, 1, 1f);
        Assert.Equal(energy * 2f, weapon.energy);
        Assert.Equal(speed + 10000f, player.speedMov);
        Play.Run("wait 1.2");
        Assert.Equal(energy, weapon.energy);
        Assert.Equal(speed, player.speedMov);
        Play.Run("wait 2");
        Assert.Equal(energy, weapon.energy);
    }

    [Fact]
    public void BanditsChooseOnlySpawnPointsWithoutADelay()
    {
        Play.Game();
        pSpawn[] points = Object.FindObjectsOfType<pSpawn>();
        Bandit bandit = Object.Instantiate(GameObject.Find("SpawnBots").GetComponent<pSpawns>().CarAI[0], Vector3.zero, Quaternion.identity).GetComponent<Bandit>();
        foreach (pSpawn point in points)
        {
            // Every point except Spawn3 gets a delay, so the chosen target must lie within 13
            // units of Spawn3.
            point.tdelay = point.name == "Spawn3" ? 0f : 15f;
        }
        Assert.InRange(Vector3.Distance(bandit.FindNewTarget(), points.Single(p => p.name == "Spawn3").transform.position), 0f, 13f);
    }

    [Fact]
    public void TheRewardAdKeepsAPauseMadeBeforeIt()
    {
        pPlayer player = Play.Game(0);
        Play.Run("click Pause");
        player.scores = 0f;
        Object.FindObjectOfType<GBNHZbtnReward>().OnClick();
        Play.Run("wait 2");
        // The reward adds 500 while the time scale stays at 0 from the earlier pause.
        Assert.Equal(500f, player.scores);
        Assert.Equal(0f, Time.timeScale);
    }
}
