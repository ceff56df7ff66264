/*
 * Drives a vehicle selection and upgrade menu, with ownership, score, upgrade levels and the
 * survival unlock all kept in PlayerPrefs. The shared index Global.TrainSelect picks which entry
 * of Global.ships every purchase, upgrade and display step acts on, and Next and Prev move it
 * through the trains array. play refreshes ownership and the Buy or Play buttons, and mag redraws
 * the four upgrade bars and prices and then saves. The score lives both in the scoreadd field and
 * under the "Score" key, and SaveAll writes the field back over the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainSelect : MonoBehaviour
{

    /// <summary>
    /// Shown whenever a ship purchase or upgrade costs more than the player has.
    /// </summary>
    public GameObject NoMoney;
    /// <summary>
    /// In-memory score. Upgrades subtract from it directly, and it reaches PlayerPrefs only when
    /// SaveAll runs.
    /// </summary>
    public int scoreadd;
    public Text Score;
    public GameObject[] trains;
    public GameObject[] panels;
    public GameObject[] title;
    public GameObject buttonNext;
    public GameObject buttonPrev;
    public GameObject Play;
    public GameObject PlayTournament;
    public GameObject Buy;
    public Text nameTrain;
    public Text spent;
    /// <summary>
    /// Ownership flags per train index, where 1 means owned. LoadData fills it from the "store"
    /// keys.
    /// </summary>
    public int[] trainmass;
    public Text[] money;
    public int[] sliderDelay;

    public float[] cost;
    public float[] upCosts;
    public GameObject[] buybutton;

    public int shipspent;

    private static int ind;

    [Header("Upgrade Sliders")]
    public Image hits;
    public Image hitsMax;
    public Image speed;
    public Image speedMax;
    public Image manuver;
    public Image manuverMax;
    public Image damage;
    public Image damageMax;
    [Header("Upgrade Prices")]
    public Text hitsPrice;
    public Text speedPrice;
    public Text manuverPrice;
    public Text damagePrice;
    public int[] upgrades;

    public Image survivalBtn;
    public Color activeColor;
    public Color activeColorBuy;
    public Color inativeColor;
    public Image buySurvivalBtn;
    public float survivalCost;

    public bool[] spikes;

    [Header("Menu panels")]
    public GameObject PanelMainMenu;
    public GameObject PanelTournament;

    /// <summary>
    /// Carousel position, copied into Global.TrainSelect each time Next or Prev moves it.
    /// </summary>
    public int indexTrain;

    /// <summary>
    /// Full scale of each upgrade bar. A level of 8 fills a bar completely.
    /// </summary>
    private int maxUPG = 8;

    static TrainSelect _instance;
    /// <summary>
    /// Looks up the component in the scene on first access and caches it, so it returns null if no
    /// TrainSelect exists.
    /// </summary>
    public static TrainSelect Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TrainSelect>();
            }
            return _instance;
        }
    }


    public void Start()
    {
        // Marks ship 0 as owned on every start, so the first ship can always be played.
        PlayerPrefs.SetInt("store" + 0.ToString(), 1);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Time.timeScale = 1;
        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(false);
        }
        // trainmass must be allocated before loadShip and play run, because LoadData writes into
        // it by index.
        cost = new float[money.Length];
        trainmass = new int[trains.Length];
        loadShip();

        scoreadd = PlayerPrefs.GetInt("Score", 0);
        Score.text = scoreadd.ToString();

        
            // Only the first model is shown at launch, matching the selection index being reset to
            // 0 below.
            trains[0].SetActive(true);
        

        // The first play and mag calls use whatever Global.TrainSelect already held. The second
        // pair runs after it is reset to 0, so the screen ends up showing ship 0.
        play();
        mag();
        Global.TrainSelect = 0;
        mag();
        play();
    }

    public void SaveLocalData()
    {
        for (int i = 0; i < Global.ships.Length; i++)
        {

        }
    }

    /// <summary>
    /// Reads ownership for indexes from 1 upward, then forces index 0 to owned no matter what is
    /// stored.
    /// </summary>
    void LoadData()
    {
        for (int i = 1; i < trainmass.Length; i++)
        {
            trainmass[i] = PlayerPrefs.GetInt("store" + i.ToString(), 0);
        }
        trainmass[0] = 1;
    }

    void OnDisable()
    {
        SetLoad();
    }

    /// <summary>
    /// Overwrites each ship's stats with values stored under keys built from the current level, for
    /// example level 3 reads "3durval". If a key is missing, the ship keeps its current value.
    /// </summary>
    void loadShip()
    {
        for (int i = 0; i < Global.ships.Length; i++)
        {
            Global.ships[i].health = PlayerPrefs.GetInt(Global.ships[i].healthLvl + "durval", Global.ships[i].health);
            Global.ships[i].speed = PlayerPrefs.GetInt(Global.ships[i].speedLvl + "speedval", Global.ships[i].speed);
            Global.ships[i].rotationspeed = PlayerPrefs.GetFloat(Global.ships[i].rotationspeedLvl + "manval", Global.ships[i].rotationspeed);
            Global.ships[i].damage = PlayerPrefs.GetFloat(Global.ships[i].damageLvl + "damval", Global.ships[i].damage);
        }
    }

    /// <summary>
    /// Needs the stored score to be strictly above the cost. With a score of 500 and a cost of 500,
    /// nothing happens.
    /// </summary>
    public void SurvivalBuy()
    {
        if(PlayerPrefs.GetInt("Score", 0) > survivalCost)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - (int)survivalCost);
            scoreadd = PlayerPrefs.GetInt("Score", 0);
            Score.text = scoreadd.ToString();
            PlayerPrefs.SetInt("survivalStatus", 1);
            // Refreshes the button colours straight away so the unlock is visible without
            // reopening the menu.
            SurvivalCheck();
        }
    }

    /// <summary>
    /// While the mode is locked, the play button is greyed and ignores clicks, and the buy button
    /// is tinted by whether the score exceeds the cost. Once unlocked, the buy button is hidden.
    /// </summary>
    public void SurvivalCheck()
    {
        if(PlayerPrefs.GetInt("survivalStatus", 0) == 0)
        {
            buySurvivalBtn.gameObject.SetActive(true);
            if(PlayerPrefs.GetInt("Score", 0) > survivalCost)
            {
                buySurvivalBtn.color = activeColorBuy;
            } else
            {
                buySurvivalBtn.color = inativeColor;
            }
            survivalBtn.color = inativeColor;
            survivalBtn.raycastTarget = false;
        } else
        {
            buySurvivalBtn.gameObject.SetActive(false);
            survivalBtn.color = activeColor;
            survivalBtn.raycastTarget = true;
        }
    }

    /// <summary>
    /// Buys the selected ship if the stored score is at least its price, so a score of 500 can buy
    /// a ship priced 500. The ship's "store" key is then set to 1 and play is called again to swap
    /// Buy for Play.
    /// </summary>
    public void BuyShip()
    {
        if (PlayerPrefs.GetInt("Score", 0) >= Global.ships[Global.TrainSelect].price)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - Global.ships[Global.TrainSelect].price);
            scoreadd = PlayerPrefs.GetInt("Score", 0);
            Score.text = scoreadd.ToString();
            PlayerPrefs.SetInt("store" + Global.TrainSelect.ToString(), 1);
            play();
			GBNHZshow.Instance.Show("buycar");
			LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item","car" + Global.ships[Global.TrainSelect].name);

		}
        else
        {
            NoMoney.SetActive(true);
        }
        // Runs on both success and failure. It also writes scoreadd to "Score", so scoreadd must
        // already match the stored score here.
        SaveAll();
    }
    void ShowAds()
    {
        PlayerPrefs.SetInt("ADSShow", 1);
    }

    /// <summary>
    /// Starts from the stored score rather than scoreadd, adds amount, and updates the label and
    /// the stored value together.
    /// </summary>
    public void UpdateScore(int amount)
    {
        scoreadd = PlayerPrefs.GetInt("Score", 0);
        scoreadd += amount;
        Score.text = scoreadd.ToString();
        PlayerPrefs.SetInt("Score", scoreadd);
    }

    /// <summary>
    /// Reloads ownership and then sets Buy and Play only for the selected index. All other indexes
    /// are skipped.
    /// </summary>
    public void play()
    {
        LoadData();
        for (int i = 0; i < trains.Length; i++)
        {
            if (trainmass[i] == 1)
            {

                if (i == Global.TrainSelect)
                {
                    Buy.SetActive(false);
                    Play.SetActive(true);
                }
            }
            else
            {
                if (i == Global.TrainSelect)
                {

                    Buy.SetActive(true);
                    Play.SetActive(false);
                }
            }
        }

        // The price label is only shown for ships not yet owned.
        if (trainmass[Global.TrainSelect] == 1)
        {
            spent.enabled = false;

        }
        else
        {
            spent.enabled = true;
        }
        SurvivalCheck();
    }

    /// <summary>
    /// Runs its body once per install, guarded by the "firstload" flag. It stores four starting
    /// stat values per train under keys "Svalue" plus index plus 0 to 3.
    /// </summary>
    public void firstload()
    {
        if (PlayerPrefs.GetInt("firstload", 0) == 0)
        {
            PlayerPrefs.SetInt("firstload", 1);
            for (int i = 0; i < trains.Length; i++)
            {

                PlayerPrefs.SetFloat("Svalue" + i.ToString() + "0", Global.ships[i].health);
                PlayerPrefs.SetFloat("Svalue" + i.ToString() + "1", Global.ships[i].speed);
                PlayerPrefs.SetFloat("Svalue" + i.ToString() + "2", Global.ships[i].rotationspeed);
                PlayerPrefs.SetFloat("Svalue" + i.ToString() + "3", Global.ships[i].damage);
            }
        }
    }

    public void SetLoad()
    {
        for (int i = 0; i < trains.Length; i++)
        {
        }
    }

    /// <summary>
    /// Moves to the next model and shows it, with the name and price of the new ship. Buy is shown
    /// at first, and play then corrects that for owned ships.
    /// </summary>
    public void Next()
    {
        indexTrain++;
        buttonPrev.SetActive(true);
        // The index stays inside trains only because this hides the Next button on the last entry.
        if (indexTrain == trains.Length - 1)
        {
            buttonNext.SetActive(false);
        }
        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(false);
        }

        trains[indexTrain].SetActive(true);

        nameTrain.text = Global.ships[indexTrain].name.ToString();
        spent.text = Global.ships[indexTrain].price.ToString();


        Play.SetActive(false);
        Buy.SetActive(true);
        // Every later step (mag, play, purchases) reads this shared index, not indexTrain.
        Global.TrainSelect = indexTrain;
        Debug.Log(Global.TrainSelect);

        mag();
        play();
    }

    /// <summary>
    /// Upgrades one stat of the selected ship, chosen by the given level field name, and only if
    /// that ship is owned. An unknown name changes nothing but still redraws and saves.
    /// </summary>
    public void buyUP(string i)
    {
        if(PlayerPrefs.GetInt("store" + Global.TrainSelect, 0) == 1)
        {
            switch (i)
            {
                case "healthLvl":
                    if (Global.ships[Global.TrainSelect].healthLvl < Global.ships[Global.TrainSelect].maxch)
                    {
                        // The price of the next level comes from a key like "3durprice" when the
                        // current level is 2. A missing key reads as 0, which any score can pay.
                        if (scoreadd >= PlayerPrefs.GetInt((Global.ships[Global.TrainSelect].healthLvl + 1).ToString() + "durprice"))
                        {
                            // Only scoreadd is reduced here. The stored score changes when mag
                            // calls SaveAll.
                            scoreadd -= PlayerPrefs.GetInt((Global.ships[Global.TrainSelect].healthLvl + 1).ToString() + "durprice");
                            Global.ships[Global.TrainSelect].healthLvl++;
							GBNHZshow.Instance.Show("upgrade");
							LANRIDORFlurry.Instance.pSetEventNameKeyVal("Buy Upgrade","health",Global.ships[Global.TrainSelect].healthLvl.ToString());
					}
                        else
                        {
                            NoMoney.SetActive(true);
                        }
                    }
                    break;
                case "speedLvl":
                    if (Global.ships[Global.TrainSelect].speedLvl < Global.ships[Global.TrainSelect].maxch)
                    {
                        if (scoreadd >= PlayerPrefs.GetInt((Global.ships[Global.TrainSelect].speedLvl + 1).ToString() + "speedprice"))
                        {
                            scoreadd -= PlayerPrefs.GetInt((Global.ships[Global.TrainSelect].speedLvl + 1).ToString() + "speedprice");
                            Global.ships[Global.TrainSelect].speedLvl++;
							LANRIDORFlurry.Instance.pSetEventNameKeyVal("Buy Upgrade","speed",Global.ships[Global.TrainSelect].speedLvl.ToString());
							GBNHZshow.Instance.Show("upgrade");
					}
                        else
                        {
                            NoMoney.SetActive(true);
                        }
                    }
                    break;
                case "rotationspeedLvl":
                    if (Global.ships[Global.TrainSelect].rotationspeedLvl < Global.ships[Global.TrainSelect].maxch)
                    {
                        if (scoreadd >= PlayerPrefs.GetInt((Global.ships[Global.TrainSelect].rotationspeedLvl + 1).ToString() + "manprice"))
                        {
                            scoreadd -= PlayerPrefs.GetInt((Global.ships[Global.TrainSelect].rotationspeedLvl + 1).ToString() + "manprice");
                            Global.ships[Global.TrainSelect].rotationspeedLvl++;
							LANRIDORFlurry.Instance.pSetEventNameKeyVal("Buy Upgrade","mneuvrability",Global.ships[Global.TrainSelect].rotationspeedLvl.ToString());
							GBNHZshow.Instance.Show("upgrade");
						}
                        else
                        {
                            NoMoney.SetActive(true);
                        }
                    }
                    break;
                case "damageLvl":
                    if (Global.ships[Global.TrainSelect].damageLvl < Global.ships[Global.TrainSelect].maxch)
                    {
                        if (scoreadd >= PlayerPrefs.GetInt((Global.ships[Global.TrainSelect].damageLvl + 1).ToString() + "damprice"))
                        {
                            scoreadd -= PlayerPrefs.GetInt((Global.ships[Global.TrainSelect].damageLvl + 1).ToString() + "damprice");
                            Global.ships[Global.TrainSelect].damageLvl++;
							LANRIDORFlurry.Instance.pSetEventNameKeyVal("Buy Upgrade","damage",Global.ships[Global.TrainSelect].damageLvl.ToString());
							GBNHZshow.Instance.Show("upgrade");
					}
                        else
                        {
                            NoMoney.SetActive(true);
                        }
                    }
                    break;
            }
            // mag shows the new level and price and saves the deducted score. loadShip then
            // applies the stats stored for the new levels.
            mag();
            loadShip();
        }
    }

    /// <summary>
    /// Stores each ship's four upgrade levels under its name plus a suffix, then the score, and
    /// PlayerPrefs.Save writes everything to disk.
    /// </summary>
    public void SaveAll()
    {
        foreach (Global.Ship ship in Global.ships)
        {
            PlayerPrefs.SetInt(ship.name + "healthLvl", Global.ships[ship.name].healthLvl);
            PlayerPrefs.SetInt(ship.name + "speedLv", Global.ships[ship.name].speedLvl);
            PlayerPrefs.SetInt(ship.name + "rotationspeedLvl", Global.ships[ship.name].rotationspeedLvl);
            PlayerPrefs.SetInt(ship.name + "damageLvl", Global.ships[ship.name].damageLvl);
        }
        PlayerPrefs.SetInt("Score", scoreadd);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Moves back to the previous model. The Prev button is hidden at index 0, which keeps the
    /// index from going below zero.
    /// </summary>
    public void Prev()
    {
        indexTrain--;
        buttonNext.SetActive(true);
        if (indexTrain == 0)
        {
            buttonPrev.SetActive(false);
           
        }
        for (int i = 0; i < trains.Length; i++)
        {

            trains[i].SetActive(false);
        }
        trains[indexTrain].SetActive(true);

        nameTrain.text = Global.ships[indexTrain].name.ToString();
        spent.text = Global.ships[indexTrain].price.ToString();
        Play.SetActive(false);
        Buy.SetActive(true);
        Global.TrainSelect = indexTrain;
        Debug.Log(Global.TrainSelect);

        if(PlayerPrefs.GetInt("store", 0) >= 0)
        {
            mag();
        }
        
        play();

    }
    void Update()
    {
    }

    /// <summary>
    /// Adds 5000 to the stored score through UpdateScore.
    /// </summary>
    public void GiveMeMoney()
    {
        UpdateScore(5000);
    }
    
    /// <summary>
    /// Each bar fills as level divided by maxUPG, so level 3 gives 0.375. The "Max" overlay fills
    /// as (maxUPG minus maxch) divided by maxUPG, so a cap of 6 gives 0.25, marking the levels this
    /// ship cannot reach.
    /// </summary>
    void mag()
    {

        //hits slider
        hits.fillAmount = (float)Global.ships[Global.TrainSelect].healthLvl / (float)maxUPG;
        hitsMax.fillAmount = (float)(maxUPG - Global.ships[Global.TrainSelect].maxch) / (float)maxUPG;
        if (Global.ships[Global.TrainSelect].healthLvl < Global.ships[Global.TrainSelect].maxch)
        {
            // Shows the price of the next level, or "MAX" once the level reaches the ship's cap
            // maxch.
            hitsPrice.text = PlayerPrefs.GetInt((Global.ships[Global.TrainSelect].healthLvl + 1) + "durprice").ToString();
        }
        else
        {
            hitsPrice.text = "MAX";
        }

        //speed slider
        speed.fillAmount = (float)Global.ships[Global.TrainSelect].speedLvl / (float)maxUPG;
        speedMax.fillAmount = (float)(maxUPG - Global.ships[Global.TrainSelect].maxch) / (float)maxUPG;
        if (Global.ships[Global.TrainSelect].speedLvl < Global.ships[Global.TrainSelect].maxch)
        {
            speedPrice.text = PlayerPrefs.GetInt((Global.ships[Global.TrainSelect].speedLvl + 1) + "speedprice").ToString();
        }
        else
        {
            speedPrice.text = "MAX";
        }

        //manuv slider
        manuver.fillAmount = (float)Global.ships[Global.TrainSelect].rotationspeedLvl / (float)maxUPG;
        manuverMax.fillAmount = (float)(maxUPG - Global.ships[Global.TrainSelect].maxch) / (float)maxUPG;
        if (Global.ships[Global.TrainSelect].rotationspeedLvl < Global.ships[Global.TrainSelect].maxch)
        {
            manuverPrice.text = PlayerPrefs.GetInt((Global.ships[Global.TrainSelect].rotationspeedLvl + 1) + "manprice").ToString();
        }
        else
        {
            manuverPrice.text = "MAX";
        }

        //damage slider
        damage.fillAmount = (float)Global.ships[Global.TrainSelect].damageLvl / (float)maxUPG;
        damageMax.fillAmount = (float)(maxUPG - Global.ships[Global.TrainSelect].maxch) / (float)maxUPG;
        if (Global.ships[Global.TrainSelect].damageLvl < Global.ships[Global.TrainSelect].maxch)
        {
            damagePrice.text = PlayerPrefs.GetInt((Global.ships[Global.TrainSelect].damageLvl + 1) + "damprice").ToString();
        }
        else
        {
            damagePrice.text = "MAX";
        }

        // Redraws the score from scoreadd and then saves, so every call to mag also persists
        // levels and score.
        Score.text = scoreadd + "";
        SaveAll();
    }



}
