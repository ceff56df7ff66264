/*
 * Checks the HUD after Play.Game: radar icon colours and positions, wanted stars against the
 * number of objects tagged Police, the score text, shadow and booster icon timers, and the mission
 * countdown, reading both live components and the text that Play.Run returns for a "show" step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests
{
    [Fact]
    public void TheRadarShowsTargetsInRangeRedAndCoinsBlue()
    {
        pPlayer player = Play.Game();
        Image[] icons = GameObject.FindGameObjectsWithTag("radar").Select(g => g.GetComponent<Image>()).ToArray();
        Transform target = SpawnEnemyCar.Instance.civCars[0].transform;
        Play.Run("wait 0.1");
        Assert.Equal(Color.red, icons[0].color);
        Assert.Equal(0f, icons[1].color.a);
        string show = Play.Run("show");
        Assert.Contains("RadarIcon colour 1.00 0.00 0.00 at ", show);
        Assert.Contains("Target(Clone) at 0.0 0.0 60.0 heading 0", show);
        Vector3 offset = target.position - player.transform.position;
        // The radar maps world offset to icon height at one fifth scale, so a target 60 units
        // ahead sits 12 units up.
        Assert.Equal(offset.z / 5f, icons[0].transform.localPosition.y, 1);
        target.position = new Vector3(0f, 0f, 500f);
        Play.Run("wait 0.1");
        // Moved 500 units away, the target must drop off the radar, leaving its icon fully
        // transparent.
        Assert.Equal(0f, icons[0].color.a);
        Object.Instantiate(GameObject.Find("SpawnBots").GetComponent<pSpawns>().Booster[0], player.transform.position, Quaternion.identity);
        Play.Run("wait 3.4");
        // A booster dropped at the car must bring up a blue icon within 3.4 seconds.
        Assert.Contains(icons, icon => icon.color.Equals(Color.blue));
    }

    [Fact]
    public void WantedStarsFollowThePoliceCount()
    {
        Play.Game();
        for (int i = 0; i < 4; i++)
        {
            new GameObject("Police").tag = "Police";
        }
        string one = Play.Run("wait 5.1", "show");
        // Four Police objects must light exactly one star, and sixteen must light the fifth.
        Assert.Contains("Star1: *", one);
        Assert.DoesNotContain("Star2", one);
        for (int i = 0; i < 12; i++)
        {
            new GameObject("Police").tag = "Police";
        }
        Assert.Contains("Star5: *", Play.Run("wait 5.1", "show"));
        foreach (GameObject police in GameObject.FindGameObjectsWithTag("Police"))
        {
            Object.Destroy(police);
        }
        Assert.DoesNotContain("Star", Play.Run("wait 5.1", "show"));
    }

    [Fact]
    public void ScoreTextShadowAndBoosterIconFollowTheirTimers()
    {
        pPlayer player = Play.Game();
        Transform scoreText = GameObject.Find("ScoreText").transform;
        string start = Play.Run("wait 1", "show");
        Assert.InRange(scoreText.position.y, 1.4f, 1.6f);
        Assert.Contains("BoosterTime: 3", start);
        Transform shadow = GameObject.Find("Shadow").transform;
        Assert.Equal(player.transform.position.z, shadow.position.z, 3);
        Assert.Equal(-0.13f, shadow.position.y, 3);
        string later = Play.Run("wait 4.1", "show");
        // About 5.1 seconds in, both the floating score text and the booster time must be gone
        // from the screen.
        Assert.DoesNotContain("ScoreText", later);
        Assert.DoesNotContain("BoosterTime", later);
    }

    [Fact]
    public void TheMissionTimerCountsDownAndLosesAtZero()
    {
        Play.Game();
        // 297 after a 3-second wait fits a countdown from 300 at one a second.
        Assert.Contains("Timer: 297", Play.Run("wait 3", "show"));
        FinderForPlayer.Instance.timerMission.s = 1;
        Assert.Contains("Lose: YOU LOSE", Play.Run("wait 1.1", "show"));
    }
}
