/*
 * Runs whole game scenes over simulated time and checks boosters, the booster shop, bandit and
 * coin spawning, ramming, civilian and traffic driving, and arena waves. Values seeded before
 * Play.Game, such as booster counts and "bs" and "srg", remain in place because Play.Menu
 * overwrites only gold, the menu flag, survival and ownership. Random.InitState fixes the arena
 * rolls so that the wave is repeatable.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    static pPlayer GameWithBoosters(int count, float boss)
    {
        Engine.Quit();
        PlayerPrefs.SetInt("BoosterRepair", count);
        PlayerPrefs.SetInt("BoosterShield", count);
        PlayerPrefs.SetInt("BoosterRocket", count);
        PlayerPrefs.SetFloat("bs", boss);
        PlayerPrefs.SetFloat("srg", 0f);
        return Play.Game(1000);
    }

    [Fact]
    public void BoostersRepairShieldAndFireRocketsOnlyAtBosses()
    {
        pPlayer player = GameWithBoosters(1, 0f);
        player.health = 10f;
        Assert.Contains("RepairCount: x:0", Play.Run("click Repair", "show"));
        // Repair raises health from 10 to 35 and uses up the only booster.
        Assert.Equal(35f, player.health);
        Play.Run("click Shield");
        Assert.Equal(100f, player.armor);
        // The shield holds armor at 100 through 14 s and drops it to 1 by 15.5 s.
        Play.Run("wait 14");
        Assert.Equal(100f, player.armor);
        Play.Run("wait 1.5");
        Assert.Equal(1f, player.armor);
        // With "bs" at 0 no boss appears, so the Rocket button is never shown.
        Assert.Contains("no button Rocket", Play.Run("wait 5", "click Rocket"));

        GameWithBoosters(1, 1f);
        Play.Run("wait 5");
        Assert.NotEmpty(RocketAimer.Instance.bosses);
        Assert.Contains("RocketCount: x:0", Play.Run("click Rocket", "show"));
        Assert.NotNull(GameObject.Find("Rocket(Clone)"));
    }

    [Fact]
    public void TheBoosterShopSpendsGoldRaisesThePriceAndSavesTheCount()
    {
        pPlayer player = GameWithBoosters(2, 0f);
        string bought = Play.Run("click BuyRepair", "show");
        // The first repair costs 100 (1000 to 900), and the price then rises to 150.
        Assert.Equal(900f, player.scores);
        Assert.Contains("RepairCost: 150", bought);
        Assert.Contains("RepairOwned: 3", bought);
        Assert.Contains("RepairCount: x:3", bought);
        Assert.Contains("Flurry Buy Booster: Repair", bought);
        player.scores = 100f;
        // 100 gold cannot cover 150, so the count stays at 3; leaving through Menu writes the
        // count and the scores to PlayerPrefs.
        Play.Run("click BuyRepair", "click Pause", "click Menu");
        Assert.Equal(3, PlayerPrefs.GetInt("BoosterRepair"));
        Assert.Equal(100, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void BanditsAndBoostersSpawnNearThePlayerWhenTheTimerIsUp()
    {
        pPlayer player = Play.Game();
        Play.Run("wait 2.5");
        // Nothing spawns in the first 2.5 s, exactly one bandit has appeared by 3.5 s, and a coin
        // lies 47 to 70 units from the player.
        Assert.Empty(Object.FindObjectsOfType<Bandit>());
        Play.Run("wait 1");
        Assert.Single(Object.FindObjectsOfType<Bandit>());
        Coin coin = Object.FindObjectOfType<Coin>();
        Assert.InRange(Vector3.Distance(coin.transform.position, player.transform.position), 47f, 70f);
        pSpawn reached = null;
        // Polls in 0.25 s steps for up to 10 s until some spawn point has a positive delay.
        for (int i = 0; i < 40 && reached == null; i++)
        {
            Play.Run("wait 0.25");
            reached = Object.FindObjectsOfType<pSpawn>().FirstOrDefault(s => s.tdelay > 0f);
        }
        Assert.True(reached != null, "no bandit reached a spawn point in 10 s");
        // Waits until about 0.3 s before that delay runs out, then checks that it is still
        // counting down and later reaches 0; the invariant culture keeps the decimal point that
        // the wait command reads.
        Play.Run("wait " + (reached.tdelay - 0.3f).ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.InRange(reached.tdelay, 0.01f, 0.6f);
        Play.Run("wait 0.5");
        Assert.Equal(0f, reached.tdelay);
    }

    [Fact]
    public void RammingABanditCostsItHealthAndPaysGold()
    {
        pPlayer player = Play.Game(0);
        player.scores = 0f;
        Bandit bandit = Object.Instantiate(GameObject.Find("SpawnBots").GetComponent<pSpawns>().CarAI[0], new Vector3(0f, 0f, 200f), Quaternion.identity).GetComponent<Bandit>();
        Play.Run("wait 0.1");
        bandit.transform.position = player.transform.position;
        Play.Run("wait 0.05");
        // Contact within 0.05 s takes the bandit's health to 97 and pays the player 5 gold,
        // starting from 0.
        Assert.Equal(97, bandit.health);
        Assert.Equal(5f, player.scores);
    }

    [Fact]
    public void CiviliansFollowWaypointsBrakeStopAndLeaveAtADeadEnd()
    {
        Play.Game();
        CivilianCar car = Object.FindObjectOfType<CivilianCar>();
        Rigidbody body = car.GetComponent<Rigidbody>();
        Play.Run("wait 9");
        // After 9 s the car is heading for W1, at z 40 to 60 and a speed between 2.5 and 3.1.
        Assert.Equal("W1", car.currentWaypoint.name);
        Assert.InRange(car.transform.position.z, 40f, 60f);
        Assert.InRange(body.velocity.magnitude, 2.5f, 3.1f);
        GameObject wall = new GameObject("Wall");
        wall.AddComponent<BoxCollider>().size = new Vector3(10f, 4f, 1f);
        // A wall 10 units ahead makes the car brake to a stop more than 2 units short of it.
        wall.transform.position = car.transform.position + car.transform.forward * 10f;
        Play.Run("wait 7");
        Assert.InRange(body.velocity.magnitude, 0f, 0.1f);
        Assert.True(Vector3.Distance(car.transform.position, wall.transform.position) > 2f);
        Object.Destroy(wall);
        Play.Run("wait 12");
        // Once the wall is gone the car goes on to W2; 12 s later it has been destroyed and a new
        // car is heading for W1.
        Assert.Equal("W2", car.currentWaypoint.name);
        Play.Run("wait 12");
        Assert.False(car);
        Assert.Equal("W1", Object.FindObjectOfType<CivilianCar>().currentWaypoint.name);
    }

    [Fact]
    public void ATrafficCarHeadsForTheNearestSpawnBeyondTwentyUnits()
    {
        Play.Game();
        Assert.Equal(new Vector3(0f, 0f, -60f), GameObject.Find("TrafficCar").GetComponent<AICT>().dst);
    }

    [Fact]
    public void AnArenaWaveSpawnsZombiesThatKnowTheirArenaAndIndex()
    {
        // Low "bs" and "srg" values with seed 1 give a wave of 3 zombies within 8 s.
        PlayerPrefs.SetFloat("bs", 0.02f);
        PlayerPrefs.SetFloat("srg", 0.1f);
        Random.InitState(1);
        Play.Game();
        ArenaController arena = Object.FindObjectOfType<ArenaController>();
        Play.Run("wait 8");
        Assert.Equal(3, arena.zombies.Count);
        for (int i = 0; i < arena.zombies.Count; i++)
        {
            ZombieController zombie = arena.zombies[i].GetComponent<ZombieController>();
            Assert.Equal(i, zombie.inListNumber);
            Assert.Same(arena, zombie.myArena);
            Assert.Contains(arena.spawnPoints, gate => gate.transform.position.Equals(zombie.transform.position));
        }
        // Three zombies on two distinct positions means that two of them share a gate.
        Assert.Equal(2, arena.zombies.Select(z => z.transform.position).Distinct().Count());
    }

    [Theory]
    [InlineData(1f, 0f, "ZombieBoss(Clone)")]
    [InlineData(0f, 1f, "ZombieMedium(Clone)")]
    [InlineData(0f, 0f, "ZombieSmall(Clone)")]
    public void TheArenaRollPicksTheTier(float boss, float medium, string zombie)
    {
        PlayerPrefs.SetFloat("bs", boss);
        PlayerPrefs.SetFloat("srg", medium);
        Play.Game();
        Play.Run("wait 5");
        Assert.All(Object.FindObjectOfType<ArenaController>().zombies, z => Assert.Equal(zombie, z.name));
    }
}
