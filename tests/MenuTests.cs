/*
 * Drives the menu and shop through the host's text commands, then checks the screen text and the
 * stored PlayerPrefs. Each test seeds gold and ownership with Play.Menu and clicks buttons. It
 * then reads the screen with "show", so assertions look for labels such as "[Buy]" or "Gold:
 * 1000". Static state, such as the Global.ships levels and GBNHZinit.privacyPolicyUrl, is set
 * before it is read and restored where later tests depend on it.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void BrowsingShowsEachVehicleWithBuyOrPlayAndItsBars()
    {
        // With no vehicles owned beyond the first, Next reaches an unowned vehicle that offers
        // Buy, while the first vehicle offers Play.
        Play.Menu(0);
        string raider = Play.Run("click Shop", "click Next", "show");
        Assert.Contains("Name: Raider", raider);
        Assert.Contains("Price: 2000", raider);
        Assert.Contains("[Buy]", raider);
        Assert.Contains("HealthMax fill 0.13", raider);
        string rover = Play.Run("click Prev", "show");
        Assert.Contains("Name: Rover", rover);
        Assert.Contains("[Play]", rover);
        Assert.DoesNotContain("[Prev]", rover);
        // The leading newline matches only a line that starts with "Price:", so labels such as
        // "HealthPrice:" cannot satisfy it; the first vehicle is owned and lists no price.
        Assert.DoesNotContain("\nPrice:", rover);
    }

    [Fact]
    public void BuyingAVehicleNeedsEnoughGold()
    {
        Play.Menu(3000);
        // 3000 gold minus the 2000 price leaves 1000, and ownership of vehicle 1 is stored under
        // "store1".
        string bought = Play.Run("click Shop", "click Next", "click Buy", "show");
        Assert.Contains("[Play]", bought);
        Assert.Contains("Gold: 1000", bought);
        Assert.Equal(1, PlayerPrefs.GetInt("store1"));

        Play.Menu(0);
        string refused = Play.Run("click Shop", "click Next", "click Buy", "show");
        Assert.Contains("NoMoney: Not enough gold", refused);
        Assert.Contains("[Buy]", refused);
        // With no gold the purchase is refused and nothing is taken; OK then closes the popup.
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Assert.DoesNotContain("NoMoney:", Play.Run("click OK", "show"));
    }

    [Fact]
    public void UpgradingRaisesTheLevelPaysAndTakesTheTableValue()
    {
        // Menu does not reset Global.ships, so the level is set before each case.
        Global.ships[0].healthLvl = 0;
        Play.Menu(1000);
        string upgraded = Play.Run("click Shop", "click UpHealth", "show");
        Assert.Equal(1, Global.ships[0].healthLvl);
        // 1000 down to 800 shows that the first health level costs 200; the next level is listed
        // at 400.
        Assert.Contains("Gold: 800", upgraded);
        Assert.Contains("HealthLevel fill 0.13", upgraded);
        Assert.Contains("HealthPrice: 400", upgraded);
        // The upgraded health stat equals the value stored under "1durval".
        Assert.Equal(PlayerPrefs.GetInt("1durval"), Global.ships[0].health);

        Global.ships[0].healthLvl = 5;
        Play.Menu(5000);
        // From level 5 with 5000 gold, the last level costs 1200 (5000 to 3800); level 6 is the
        // cap, and a further click changes nothing.
        Assert.Contains("HealthPrice: MAX", Play.Run("click Shop", "click UpHealth", "show"));
        Assert.Equal(6, Global.ships[0].healthLvl);
        Assert.Equal(3800, PlayerPrefs.GetInt("Score"));
        Play.Run("click UpHealth");
        Assert.Equal(6, Global.ships[0].healthLvl);

        Global.ships[1].healthLvl = 0;
        Play.Menu(1000);
        // Vehicle 1 is not owned here, so its upgrade is ignored and the gold stays at 1000.
        Play.Run("click Shop", "click Next", "click UpHealth");
        Assert.Equal(0, Global.ships[1].healthLvl);
        Assert.Equal(1000, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void UpgradingWithTooLittleGoldShowsNoMoney()
    {
        Global.ships[0].speedLvl = 0;
        Play.Menu(199);
        // 199 gold does not cover the first speed level, so the level and the gold are both left
        // unchanged.
        Assert.Contains("NoMoney: Not enough gold", Play.Run("click Shop", "click UpSpeed", "show"));
        Assert.Equal(0, Global.ships[0].speedLvl);
        Assert.Equal(199, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void SurvivalUnlocksOnlyForMoreGoldThanItsCost()
    {
        Play.Menu(3000);
        // Survival needs more than its 3000 cost: exactly 3000 leaves it locked, while 3001
        // unlocks it and leaves 1 gold.
        string exact = Play.Run("click BuySurvival", "show");
        Assert.DoesNotContain("[Survival]", exact);
        Assert.Contains("Gold: 3000", exact);

        Play.Menu(3001);
        string unlocked = Play.Run("click BuySurvival", "show");
        Assert.Contains("[Survival]", unlocked);
        Assert.DoesNotContain("[BuySurvival]", unlocked);
        Assert.Contains("Gold: 1", unlocked);
        Play.Run("click Survival");
        Assert.True(Object.FindObjectOfType<FinderForPlayer>().isSurvival);
    }

    [Fact]
    public void TheRewardAdAddsTheConfiguredGold()
    {
        Play.Menu(100);
        // The ad loads for two simulated seconds, then logs an analytics event and adds 500 gold
        // (100 to 600).
        Assert.Contains("Loading: Loading...", Play.Run("click Reward", "show"));
        string after = Play.Run("wait 2", "show");
        Assert.Contains("Flurry Gold Earned Shop", after);
        Assert.Contains("Gold: 600", after);
        Assert.DoesNotContain("Loading:", after);

        pPlayer player = Play.Game(100);
        Play.Run("click Reward", "wait 2");
        Assert.Equal(600, player.scores);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LinksOpenTheirPagesAndSendTheirEvents()
    {
        Play.Menu(0);
        Assert.Contains("OpenURL https://example.com/privacy", Play.Run("click Policy"));
        // An empty policy address makes the button open a fallback page; the static is restored
        // because later tests share it.
        GBNHZinit.privacyPolicyUrl = "";
        Assert.Contains("OpenURL http://site11.example/lanridor/", Play.Run("click Policy"));
        GBNHZinit.privacyPolicyUrl = "https://example.com/privacy";
        Assert.Contains("OpenURL market://details?id=com.example.carcombat", Play.Run("click Rate"));
        string moreGames = Play.Run("click MoreGames");
        // The trailing newline checks that the event sent from the menu has no suffix; from the
        // pause screen the same event ends in "Pause".
        Assert.Contains("Flurry More Games\n", moreGames);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=LANRIDOR,+Llc", moreGames);
        string youTube = Play.Run("click YouTube");
        Assert.Contains("Flurry YouTube\n", youTube);
        Assert.Contains("OpenURL https://www.youtube.com/channel/", youTube);

        Play.Game();
        Assert.Contains("Flurry More Games Pause", Play.Run("click Pause", "click MoreGames"));
        Assert.Contains("Flurry YouTube Pause", Play.Run("click YouTube"));
        Assert.Equal(0f, Time.timeScale);
        Play.Run("click Resume");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheMenuFlagOpensMenuOrShopAndQuittingResetsIt()
    {
        Play.Menu(0);
        // A game entered from the shop returns to the shop through Pause and Menu, and Back then
        // leads to the main menu.
        string shop = Play.Run("click Shop", "click Play", "click Pause", "click Menu", "show");
        Assert.Contains("[UpHealth]", shop);
        Assert.Contains("[Back]", shop);
        Assert.DoesNotContain("[Shop]", shop);
        string menu = Play.Run("click Back", "show");
        Assert.Contains("[Shop]", menu);
        Assert.DoesNotContain("[Back]", menu);
        Play.Run("click Shop");
        // Opening the shop leaves -1 in "MM", and quitting the engine writes 1 back.
        Assert.Equal(-1, PlayerPrefs.GetInt("MM"));
        Engine.Quit();
        Assert.Equal(1, PlayerPrefs.GetInt("MM"));
    }

    [Fact]
    public void APurchaseAndTheGoldSurviveARestart()
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Play.Menu(3000);
        // BoosterRepair is zeroed first so that the owned count after the later purchase is
        // exactly 1.
        PlayerPrefs.SetInt("BoosterRepair", 0);
        PlayerPrefs.KeepIn(path);
        try
        {
            Play.Run("click Shop", "click Next", "click Buy");
            Restart();
            string restarted = Play.Run("show");
            Assert.Contains("Gold: 1000", restarted);
            Assert.Contains("[Shop]", restarted);
            Assert.Contains("[Play]", Play.Run("click Shop", "click Next", "show"));
            Play.Run("click Play", "click BuyRepair");
            Restart();
            // The repair booster costs 100, taking 1000 to 900, and the owned count of 1 is still
            // present after the second restart.
            Assert.Contains("Gold: 900", Play.Run("show"));
            Assert.Contains("RepairOwned: 1", Play.Run("click Shop", "click Next", "click Play", "show"));
        }
        finally
        {
            // The prefs are detached from the file and the file is removed even when an assertion
            // fails.
            PlayerPrefs.KeepIn(null);
            File.Delete(path);
        }

        void Restart()
        {
            Engine.Quit();
            // Clearing the in-memory prefs before reattaching means the values seen after the
            // restart can only come from the file.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.KeepIn(path);
            Program.Start();
        }
    }

    [Fact]
    public void ResizerStretchesButtonsToTheScreen()
    {
        Play.Menu(0);
        Play.Run("click Shop");
        Transform next = GameObject.Find("Next").transform;
        // The Next button sits at x 400 to one decimal place, and pressing and releasing U does
        // not move it.
        Assert.Equal(400f, next.position.x, 1);
        Play.Run("key U down", "key U up");
        Assert.Equal(400f, next.position.x, 1);
    }
}
