/*
 * Plays whole rounds through Play.Game and scripted Play.Run steps (stick axes, key and button
 * presses, waits, and a "show" text dump of the screen) and checks the player car, the bots from
 * SpawnEnemyCar.Instance, health, scores and the win and lose screens. Each test calls Play.Game
 * before reading any state, and the checks on Time.timeScale and PlayerPrefs read static state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Takes the first civilian car whose bot is not aggressive; First throws if every bot is
    /// aggressive.
    /// </summary>
    static BotCarController Target()
    {
        return SpawnEnemyCar.Instance.civCars.Select(c => c.GetComponent<BotCarController>()).First(b => !b.isAggro);
    }

    [Fact]
    public void TheStickDrivesAndTurnsTheCar()
    {
        pPlayer player = Play.Game();
        Play.Run("axis Horizontal 0", "axis Vertical 1", "wait 2");
        Assert.True(player.transform.position.z > 3f);
        // Straight-ahead driving must leave the heading at zero to one decimal place.
        Assert.Equal(0f, player.transform.eulerAngles.y, 1);
        Play.Run("axis Horizontal 1", "wait 1");
        // One second of full right stick must turn the body at least 10 degrees and show the wheel
        // at index 1 at about 15 degrees of local yaw.
        Assert.InRange(player.transform.eulerAngles.y, 10f, 180f);
        Assert.InRange(player.wheelTr[1].transform.localEulerAngles.y, 14f, 16f);
        Assert.True(player.cam.GetComponent<Camera>().fieldOfView > 62f);
        Play.Run("axis Horizontal 0");
        player.Move = false;
        Play.Run("wait 1");
        Vector3 stopped = player.transform.position;
        player.OnDown();
        Play.Run("wait 1");
        player.Move = true;
        // No Play.Run comes between setting Move back and this check, so the 3 units must have
        // been covered during the wait after OnDown, while Move was still false.
        Assert.True(Vector3.Distance(stopped, player.transform.position) > 3f);
    }

    [Fact]
    public void AtNoHealthTheCarExplodesThenTheLoseScreenShows()
    {
        pPlayer player = Play.Game();
        player.armor = 2f;
        player.health = 100f;
        player.GetDamage(40f, true, false);
        // 40 damage against armor 2 must cost exactly 20 of the 100 health.
        Assert.Equal(80f, player.health);
        player.health = 0f;
        Play.Run("wait 0.1");
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Null(GameObject.Find("GameUI"));
        Assert.Equal(0.4f, Time.timeScale);
        string lost = Play.Run("wait 3", "show");
        Assert.Contains("Lose: YOU LOSE", lost);
        Assert.DoesNotContain("GoldText", lost);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TheCheatKeyBringsTheCarBackAfterLosing()
    {
        pPlayer player = Play.Game();
        player.health = 0f;
        string back = Play.Run("wait 3", "key R down", "key R up", "show");
        Assert.DoesNotContain("Lose:", back);
        Assert.Contains("GoldText", back);
        Assert.Equal(100f, player.health);
        Assert.False(player.gameover);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void TheTargetDiesToThePlayersFireAndTheLastOneWins()
    {
        pPlayer player = Play.Game(250);
        BotCarController target = Target();
        Play.Run("press Fire", "wait 5");
        // Five seconds of fire must hurt the target by at least 10 but leave it alive.
        Assert.InRange(target.currentHealth, 1f, target.maxHealth - 10f);
        Assert.Contains("HpFill fill", Play.Run("show"));
        string won = Play.Run("wait 8", "show");
        Assert.Equal("Wall", target.tag);
        Assert.DoesNotContain(target.gameObject, SpawnEnemyCar.Instance.civCars);
        Assert.Equal(target.transform, GameObject.Find("Fire(Clone)").transform.parent);
        Assert.Contains("Win: YOU WIN", won);
        // The 250 passed to Play.Game must end up as the saved Score after the win.
        Assert.Equal(250, PlayerPrefs.GetInt("Score"));
        Play.Run("release Fire");
    }

    [Fact]
    public void InSurvivalAKillPaysAddsTimeAndRaisesTheLevel()
    {
        pPlayer player = Play.Game(0, "Survival");
        FinderForPlayer finder = FinderForPlayer.Instance;
        BotCarController target = Target();
        target.currentHealth = 0f;
        int seconds = finder.timerMission.s;
        Play.Run("wait 0.05");
        Assert.InRange(player.scores, 15f, 50f);
        // A kill in Survival must add exactly 10 seconds to the mission timer.
        Assert.Equal(seconds + 10, finder.timerMission.s);
        Assert.Equal(3, finder.playerInfo.LevelCurrent);
        Assert.NotSame(target, Target());
        Assert.Equal(2, SpawnEnemyCar.Instance.civCars.Count);
        Assert.DoesNotContain("Win:", Play.Run("show"));
    }

    [Fact]
    public void AnAggressiveBotChasesAndFiresAtThePlayer()
    {
        pPlayer player = Play.Game();
        BotCarController police = SpawnEnemyCar.Instance.civCars.Select(c => c.GetComponent<BotCarController>()).First(b => b.isAggro);
        float start = Vector3.Distance(police.transform.position, player.transform.position);
        Play.Run("wait 20");
        Assert.True(Vector3.Distance(police.transform.position, player.transform.position) < start / 4);
        Assert.True(player.health < player.maxHealth);
        police.currentHealth = 0f;
        Target().weaponController.enabled = false;
        Play.Run("wait 0.1");
        float health = player.health;
        Play.Run("wait 4");
        // With the police dead and the remaining target's weapon off, health read after the short
        // wait must not change over the next four seconds.
        Assert.Equal(health, player.health);
    }
}
