// The scenes, built out of the project's components and wired as the Inspector would.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Builds the menu: a main panel and a shop panel under one canvas, with TrainSelect,
    /// ShowHideMagByPPrefs and the link buttons wired to them.
    /// </summary>
    public static void Menu()
    {
        Transform canvas = Make("Canvas").transform;
        Transform main = Make("MainMenu", canvas).transform;
        Transform shop = Make("ShopPanel", canvas).transform;
        TrainSelect select = Make("TrainSelect").AddComponent<TrainSelect>();
        // One model object per entry in Global.ships, so model i lines up with ship i.
        select.trains = Global.ships.Select((ship, i) => Make("Model" + i)).ToArray();
        select.money = new Text[0];
        // The not-enough-gold popup has an OK button that hides it, and it starts hidden.
        select.NoMoney = Label("NoMoney", canvas, "Not enough gold").gameObject;
        Btn("OK", select.NoMoney.transform, () => select.NoMoney.SetActive(false));
        select.NoMoney.SetActive(false);
        select.Score = Label("Gold", canvas, "0");
        // Name and Price start with ship 0, the first ship in the table.
        select.nameTrain = Label("Name", shop, Global.ships[0].name);
        select.spent = Label("Price", shop, Global.ships[0].price.ToString());
        select.buttonPrev = Btn("Prev", shop, select.Prev);
        // Prev starts hidden to match ship 0 being shown first.
        select.buttonPrev.SetActive(false);
        select.buttonNext = Btn("Next", shop, select.Next);
        // Prev and Next sit 300 units either side of the centre.
        select.buttonPrev.transform.position = new Vector3(-300f, 0f, 0f);
        select.buttonNext.transform.position = new Vector3(300f, 0f, 0f);
        select.Buy = Btn("Buy", shop, select.BuyShip);
        select.Play = Btn("Play", shop, () => Application.LoadLevel("Game"));
        // TrainSelect gets the Image of each survival button, not its GameObject, next to the
        // active, buy and inactive colours set below.
        select.survivalBtn = Btn("Survival", main, () => Application.LoadLevel("Survival")).GetComponent<Image>();
        select.buySurvivalBtn = Btn("BuySurvival", main, select.SurvivalBuy).GetComponent<Image>();
        select.survivalCost = 3000f;
        select.activeColor = new Color(0f, 1f, 0f);
        select.activeColorBuy = Color.yellow;
        select.inativeColor = new Color(0.5f, 0.5f, 0.5f);
        Btn("GiveMeMoney", main, select.GiveMeMoney);
        Reward(main);
        BtnUrl policy = Make("Policy", main).AddComponent<BtnUrl>();
        Btn(policy.gameObject, policy.OpenPolicy);
        BtnUrl rate = Make("Rate", main).AddComponent<BtnUrl>();
        Btn(rate.gameObject, rate.OpenGameURL);
        Links(main);
        // Each Stat call makes a level bar, a max bar, a price label and an Up button. The button
        // passes its level string unchanged to TrainSelect.buyUP.
        Stat(shop, select, "Health", "healthLvl", out select.hits, out select.hitsMax, out select.hitsPrice);
        Stat(shop, select, "Speed", "speedLvl", out select.speed, out select.speedMax, out select.speedPrice);
        Stat(shop, select, "Maneuver", "rotationspeedLvl", out select.manuver, out select.manuverMax, out select.manuverPrice);
        Stat(shop, select, "Damage", "damageLvl", out select.damage, out select.damageMax, out select.damagePrice);
        ShowHideMagByPPrefs menuOrShop = Make("MenuOrShop").AddComponent<ShowHideMagByPPrefs>();
        menuOrShop.gosmenu = new[] { main.gameObject };
        menuOrShop.gosmag = new[] { shop.gameObject };
        // The listeners run in the order given: SetMM(false), then hide the main panel, then show
        // the shop. Back reverses all three.
        Btn("Shop", main, () => menuOrShop.SetMM(false), () => main.gameObject.SetActive(false), () => shop.gameObject.SetActive(true));
        ShowHide showHide = Make("ShowHide").AddComponent<ShowHide>();
        showHide.menu = new[] { shop.gameObject };
        showHide.btn1 = Btn("Back", canvas, () => menuOrShop.SetMM(true), () => shop.gameObject.SetActive(false), () => main.gameObject.SetActive(true));
        Resizer resizer = Make("Resizer").AddComponent<Resizer>();
        // Resizer is given the Prev and Next buttons.
        resizer.btn = new[] { select.buttonPrev, select.buttonNext };
        Make("Inst").AddComponent<Inst>().All = Prefab("Decor");
        TestAnim flag = Make("Flag").AddComponent<TestAnim>();
        flag.animator = flag.gameObject.AddComponent<Animator>();
    }

    /// <summary>
    /// Builds the game scene. The survival flag reaches FinderForPlayer, the mission timer and the
    /// restart buttons, so one builder serves both registered scenes.
    /// </summary>
    public static void Game(bool survival)
    {
        GameObject fire = Prefab("Fire");
        // The ground box is 1 unit thick with its centre at y -1.5, so its top face is at y -1.
        Box(Make("Ground"), new Vector3(2000f, 1f, 2000f), false).transform.position = new Vector3(0f, -1.5f, 0f);
        GameObject water = Make("Water");
        // Water is a trigger tagged "Wat", placed at x -300.
        water.tag = "Wat";
        Box(water, new Vector3(50f, 4f, 50f), true).transform.position = new Vector3(-300f, 0f, 0f);
        FinderForPlayer finder = Make("FinderForPlayer").AddComponent<FinderForPlayer>();
        finder.isSurvival = survival;
        finder.survivalTimerAdd = 10f;
        finder.playerInfo = new FinderForPlayer.PlayerInfo { LevelCurrent = 1 };
        finder.energyShield = Prefab("EnergyShield");
        Transform ui = (finder.gameUI = Make("GameUI")).transform;
        SpawnEnemyCar enemies = Make("SpawnEnemyCar").AddComponent<SpawnEnemyCar>();
        // bots[i] spawns at points[i], so both arrays keep the same order. The Target bot is not
        // aggressive, and that is the kind CheckWin waits to see gone. The Police bot is
        // aggressive.
        enemies.bots = new[] { Bot("Target", "FIRE", false, fire), Bot("Police", "Police", true, fire) };
        enemies.points = new[] { Place(Make("TargetPoint"), 0f, 60f).transform, Place(Make("PolicePoint"), -60f, -120f).transform };
        GameObject fxFire = Prefab("Fx_fire"), fxExp = Prefab("Explosion");
        // One player car per ship, in table order, so the saved CurrentCar index selects among
        // them.
        finder.playerCars = Global.ships.Select((ship, i) => PlayerCar(i, ui.gameObject, fxFire, fxExp, survival)).ToArray();
        // The pause and resume buttons act through this first car's pPlayer, whichever car is
        // active.
        pPlayer first = finder.playerCars[0].GetComponent<pPlayer>();

        // Each row is an x, z pair. The four boxes get the "Spawn" tag that FinderForPlayer.Awake
        // searches for when it fills vspawns.
        float[,] spawnPoints = { { 60f, 0f }, { -60f, 0f }, { 0f, -60f }, { 0f, 150f } };
        for (int i = 0; i < spawnPoints.GetLength(0); i++)
        {
            GameObject point = Place(Make("Spawn" + i), spawnPoints[i, 0], spawnPoints[i, 1]);
            point.tag = "Spawn";
            Box(point, new Vector3(20f, 4f, 20f), true);
            point.AddComponent<MeshRenderer>();
            point.AddComponent<pSpawn>();
        }
        pSpawns bandits = Make("SpawnBots").AddComponent<pSpawns>();
        // t and timeDelay both start at 3 seconds.
        bandits.timeDelay = bandits.t = 3f;
        bandits.maxBots = 3;
        // The coin and bandit are inactive templates tagged "FIRE" and handed to pSpawns as its
        // booster and bot arrays.
        GameObject coin = Prefab("Coin");
        coin.tag = "FIRE";
        coin.AddComponent<Coin>();
        Box(coin, new Vector3(1f, 1f, 1f), true);
        GameObject bandit = Prefab("Bandit");
        bandit.tag = "FIRE";
        bandit.AddComponent<NavMeshAgent>();
        bandit.AddComponent<Bandit>();
        Box(bandit, new Vector3(2f, 2f, 4f), false).center = new Vector3(0f, 0.5f, 0f);
        bandits.Booster = new[] { coin };
        bandits.CarAI = new[] { bandit };
        Make("sndDamage").AddComponent<AudioSource>();

        // The waypoints form one chain, W0 to W1 to W2. W2 has an empty neighbour array, so the
        // path ends there.
        Waypoint[] waypoints = { Way("W0", 200f, 0f), Way("W1", 200f, 100f), Way("W2", 280f, 100f) };
        waypoints[0].neighbours = new[] { waypoints[1] };
        waypoints[1].neighbours = new[] { waypoints[2] };
        waypoints[2].neighbours = new Waypoint[0];
        // The brake zone is a trigger at z 50, halfway between W0 and W1.
        GameObject brakeZone = Place(Make("BrakeZone"), 200f, 50f);
        brakeZone.tag = "BrakeZone";
        Box(brakeZone, new Vector3(10f, 4f, 30f), true);
        GameObject civilian = Prefab("CivilianCar");
        civilian.AddComponent<Rigidbody>().mass = 1000f;
        Box(civilian, new Vector3(2f, 2f, 4f), false).center = new Vector3(0f, 0.5f, 0f);
        CivilianCar civilianCar = civilian.AddComponent<CivilianCar>();
        foreach (string wheel in new[] { "FL", "FR", "RL", "RR" })
        {
            WheelCollider wheelCollider = Make(wheel, civilian.transform).AddComponent<WheelCollider>();
            // These fields are set by reflection, which reaches them even when they are not
            // public. For each wheel the transform and the collider field get the same child
            // object.
            Set(civilianCar, wheel + "_Wheel", wheelCollider.transform);
            Set(civilianCar, wheel + "_WheelCollider", wheelCollider);
        }
        TrafficManager traffic = Make("TrafficManager").AddComponent<TrafficManager>();
        traffic.carPrefab = civilian;
        // Traffic gets one car, starting from W0 only.
        traffic.waypoints = new[] { waypoints[0] };
        traffic.carCount = 1;
        GameObject trafficCar = Place(Make("TrafficCar"), 60f, 15f);
        trafficCar.AddComponent<NavMeshAgent>();
        trafficCar.AddComponent<AICT>();
        Box(trafficCar, new Vector3(2f, 2f, 4f), false);

        ArenaController arena = Place(Make("Arena"), 0f, 400f).AddComponent<ArenaController>();
        // The arena's two gates are 20 units either side of its centre at z 400.
        arena.spawnPoints = new[] { Place(Make("Gate0"), -20f, 400f), Place(Make("Gate1"), 20f, 400f) };
        arena.smallZombies = new[] { Zombie("ZombieSmall", "Untagged") };
        arena.mediumZombies = new[] { Zombie("ZombieMedium", "Untagged") };
        // Only the large zombie is tagged "Boss", the tag RocketAimer collects as rocket targets.
        arena.largeZombies = new[] { Zombie("ZombieBoss", "Boss") };
        arena.maxZombies = 20;
        arena.timer = 3f;
        Make("RocketAimer").AddComponent<RocketAimer>();

        // The costs are 100, 150 and 300. Each in-game button is then wired to its own Use method.
        BoosterScreen repair = Booster(ui, "Repair", 100f), shield = Booster(ui, "Shield", 150f), rocket = Booster(ui, "Rocket", 300f);
        repair.GetComponent<Button>().onClick.AddListener(repair.UseRepair);
        shield.GetComponent<Button>().onClick.AddListener(shield.UseShield);
        rocket.GetComponent<Button>().onClick.AddListener(rocket.UseRocket);
        // Only the rocket booster gets the check flag, a rocket prefab and button colours.
        rocket.isCheclrocket = true;
        rocket.rocketPrefab = Prefab("Rocket");
        rocket.activeColor = new Color(1f, 1f, 1f);
        rocket.inactiveColor = new Color(0.5f, 0.5f, 0.5f);
        BoosterUI boosterIcon = Make("BoosterIcon", ui).AddComponent<BoosterUI>();
        boosterIcon.ownImage = boosterIcon.gameObject.AddComponent<Image>();
        boosterIcon.timerText = Label("BoosterTime", boosterIcon.transform, "");
        boosterIcon.bostersSprite = new[] { new Sprite() };
        boosterIcon.timer = 5f;
        pStars stars = Make("Stars", ui).AddComponent<pStars>();
        // Five star labels, all hidden at the start.
        stars.star = Enumerable.Range(1, 5).Select(n => Label("Star" + n, stars.transform, "*").gameObject).ToArray();
        Array.ForEach(stars.star, star => star.SetActive(false));
        Label("ScoreText", ui, "+10").gameObject.AddComponent<pScoreText>().t = 2f;
        finder.timerMission = Label("Timer", ui, "").gameObject.AddComponent<TimerMission>();
        // The mission timer gets 60 in survival and 300 otherwise.
        finder.timerMission.s = survival ? 60 : 300;
        Reward(ui);
        // The pause screen has no parent and starts hidden. Pause sets time to 0 and shows it, and
        // Resume sets time to 1 and hides it.
        GameObject pause = EndScreen("Paused", null, "PAUSED", first, survival);
        Btn("Resume", pause.transform, () => first.SetTime(1f), () => pause.SetActive(false));
        Links(pause.transform);
        Btn("Pause", ui, () => first.SetTime(0f), () => pause.SetActive(true));
    }

    /// <summary>
    /// Builds one inactive player car with a camera, a HUD, a radar, a held fire button and win and
    /// lose screens, all as children of the car.
    /// </summary>
    static GameObject PlayerCar(int i, GameObject ui, GameObject fxFire, GameObject fxExp, bool survival)
    {
        GameObject car = Make("PlayerCar" + i);
        car.tag = "Player";
        // The car starts inactive, so only the car FinderForPlayer picks from CurrentCar gets
        // switched on.
        car.SetActive(false);
        car.AddComponent<Rigidbody>().mass = 1000f;
        Box(car, new Vector3(2f, 2f, 4f), false).center = new Vector3(0f, 0.5f, 0f);
        pPlayer player = car.AddComponent<pPlayer>();
        player.weaponController = car.AddComponent<WeaponController>();
        player.weaponController.weapons = new[] { new WeaponController.Weapon { range = 100f } };
        car.AddComponent<RCCAIWaypointsContainer>();
        player.cam = Make("Camera", car.transform);
        player.cam.AddComponent<Camera>();
        player.cam.AddComponent<AudioSource>();
        player.cam.AddComponent<RCCCarCamera>();
        // The camera sits 3 up and 8 behind the car.
        player.cam.transform.localPosition = new Vector3(0f, 3f, -8f);
        Make("WheelFL", car.transform).tag = "Wheel";
        Make("WheelFR", car.transform).tag = "Wheel";
        Make("Arrow", car.transform).AddComponent<Arrow>();
        player.followObj = Make("Stick", car.transform);
        player.distanceFromCenter = 10f;
        player.speedRot = 60000f;
        player.armor = 1f;
        player.respTimer = 10f;
        player.Move = true;
        player.maxXAngle = 30f;
        player.maxZangle = 30f;
        player.fxfire = fxFire;
        player.fxexp = fxExp;
        Transform hud = Make("HUD", car.transform).transform;
        player.healthBar = Make("Health", hud).AddComponent<Image>();
        player.txtScore = Label("GoldText", hud, "");
        Radar radar = Make("Radar", hud).AddComponent<Radar>();
        radar.pltr = car.transform;
        radar.distance = 10000f;
        radar.coaf = 5f;
        for (int n = 0; n < 5; n++)
        {
            // Five radar icons tagged "radar" under the radar.
            Make("RadarIcon", radar.transform).AddComponent<Image>().tag = "radar";
        }
        // The Fire button is held, not clicked: its Hold events start and stop firing, which is
        // what the press and release commands drive.
        Hold fire = Btn("Fire", hud).AddComponent<Hold>();
        fire.down.AddListener(() => player.weaponController.SetFire(true));
        fire.up.AddListener(() => player.weaponController.SetFire(false));
        Make("Shadow", car.transform).AddComponent<pShadow>().player = car.transform;
        player.win = EndScreen("Win", car.transform, "YOU WIN", player, survival);
        player.lose = EndScreen("Lose", car.transform, "YOU LOSE", player, survival);
        // When the lose screen is enabled it hides the game UI and this car's HUD.
        player.lose.AddComponent<HideObjectsOnEnable>().gos = new[] { ui, hud.gameObject };
        player.fader = Label("fader", car.transform, "").gameObject;
        player.fader.SetActive(false);
        return car;
    }

    /// <summary>
    /// Builds an inactive enemy template with physics, the AI and car controllers, an agent and one
    /// weapon. The aggro flag decides whether CheckWin counts it as a target.
    /// </summary>
    static GameObject Bot(string name, string tag, bool aggro, GameObject fire)
    {
        GameObject bot = Prefab(name);
        bot.tag = tag;
        bot.AddComponent<Rigidbody>().mass = 1000f;
        Box(bot, new Vector3(2f, 2f, 4f), false).center = new Vector3(0f, 0.5f, 0f);
        bot.AddComponent<RCCAICarController>().maximumSpeed = 40f;
        bot.AddComponent<RCCCarControllerV2>();
        bot.AddComponent<NavMeshAgent>();
        BotCarController controller = bot.AddComponent<BotCarController>();
        controller.weaponController = bot.AddComponent<WeaponController>();
        controller.weaponController.weapons = new[] { new WeaponController.Weapon { range = 30f, energy = 5f } };
        controller.isAggro = aggro;
        controller.firePrefab = fire;
        controller.slowDistance = 50f;
        controller.pointCanvas = Make("Point", bot.transform).transform;
        // The bar is created with a RectTransform so the cast below works.
        GameObject bar = new GameObject("HpBar", typeof(RectTransform));
        bar.transform.parent = Make("HpCanvas", bot.transform).transform;
        controller.hpBarTr = (RectTransform)bar.transform;
        controller.fillHp = Make("HpFill", bar.transform).AddComponent<Image>();
        return bot;
    }

    static BoosterScreen Booster(Transform ui, string name, float cost)
    {
        GameObject button = Btn(name, ui);
        BoosterScreen screen = button.AddComponent<BoosterScreen>();
        screen.iconImage = button.GetComponent<Image>();
        screen.countText = Label(name + "Count", ui, "");
        BoosterShopItem item = Make("Buy" + name, ui).AddComponent<BoosterShopItem>();
        Btn(item.gameObject, item.Buy);
        // Setting name on the component renames its GameObject, so "BuyRepair" becomes "Repair".
        item.name = name;
        item.nameText = Label(name + "Name", ui, "");
        item.costText = Label(name + "Cost", ui, "");
        item.countText = Label(name + "Owned", ui, "");
        item.fon = item.GetComponent<Image>();
        item.costValue = cost;
        item.costUp = 50f;
        item.activeColor = new Color(0f, 1f, 0f);
        item.inactiveColor = new Color(0.5f, 0.5f, 0.5f);
        // Links the shop item to its in-game booster button.
        item.inGameBtn = screen;
        return screen;
    }

    static GameObject EndScreen(string name, Transform parent, string text, pPlayer player, bool survival)
    {
        GameObject screen = Label(name, parent, text).gameObject;
        Btn("Menu", screen.transform, () => player.LoadLevel("Menu"));
        // Restart first sets time back to 1, since pause may have set it to 0, and then reloads
        // the same mode.
        Btn("Restart", screen.transform, () => player.SetTime(1f), () => player.LoadLevel(survival ? "Survival" : "Game"));
        screen.SetActive(false);
        return screen;
    }

    static void Reward(Transform parent)
    {
        GBNHZbtnReward reward = Make("Reward", parent).AddComponent<GBNHZbtnReward>();
        // The loading label is a hidden sibling of the reward button. GBNHZbtnReward shows it on
        // click.
        reward.loading = Label("Loading", parent, "Loading...").gameObject;
        reward.loading.SetActive(false);
        Btn(reward.gameObject, reward.OnClick);
    }

    static void Links(Transform parent)
    {
        BtnUrl moreGames = Make("MoreGames", parent).AddComponent<BtnUrl>();
        // isMoreGames is set by reflection, which reaches it even if the field is not public.
        Set(moreGames, "isMoreGames", true);
        Btn(moreGames.gameObject, moreGames.OpenGameURL);
        ButtonYouTube youTube = Make("YouTube", parent).AddComponent<ButtonYouTube>();
        Btn(youTube.gameObject, youTube.OpenUrlYouTube);
    }

    static void Stat(Transform panel, TrainSelect select, string name, string level, out Image bar, out Image max, out Text price)
    {
        bar = Make(name + "Level", panel).AddComponent<Image>();
        max = Make(name + "Max", panel).AddComponent<Image>();
        price = Label(name + "Price", panel, "");
        Btn("Up" + name, panel, () => select.buyUP(level));
    }

    static Waypoint Way(string name, float x, float z)
    {
        GameObject point = Place(Make(name), x, z);
        Box(point, new Vector3(6f, 4f, 6f), true);
        return point.AddComponent<Waypoint>();
    }

    static GameObject Zombie(string name, string tag)
    {
        GameObject zombie = Prefab(name);
        zombie.tag = tag;
        zombie.AddComponent<ZombieController>();
        return zombie;
    }

    static GameObject Make(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        // A null parent leaves the object at the root of the scene.
        g.transform.parent = parent;
        return g;
    }

    static GameObject Prefab(string name)
    {
        GameObject g = Make(name);
        // Templates stay inactive, so their components do not run until a copy is made from them.
        g.SetActive(false);
        return g;
    }

    static GameObject Place(GameObject g, float x, float z)
    {
        g.transform.position = new Vector3(x, 0f, z);
        return g;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Btn(string name, Transform parent, params UnityAction[] actions)
    {
        return Btn(Make(name, parent), actions);
    }

    static GameObject Btn(GameObject g, params UnityAction[] actions)
    {
        // The Image comes before the Button, so Clickable sees a raycast target. Listeners are
        // added in the order passed.
        g.AddComponent<Image>();
        Button button = g.AddComponent<Button>();
        foreach (UnityAction action in actions)
        {
            button.onClick.AddListener(action);
        }
        return g;
    }

    static BoxCollider Box(GameObject g, Vector3 size, bool trigger)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static void Set(object target, string field, object value)
    {
        // Looks up an instance field, public or not. A field name that does not exist makes
        // GetField return null, and the call then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
