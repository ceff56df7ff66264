/*
 * Drives an in-game booster button. Repair, shield and rocket uses spend one from count and call
 * the matching pPlayer method. The rocket button is enabled only while RocketAimer reports bosses.
 * count is saved to PlayerPrefs when the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterScreen : MonoBehaviour
{
  public Image iconImage;
  public Text countText;
  public int count;
  public string name;
  private pPlayer localPlayer;
  public GameObject rocketPrefab;
  public Color activeColor;
  public Color inactiveColor;
  private Arrow arrow;
  public bool isCheclrocket;
  public bool canLaunchRocket;
  private Button btn;
  public ArenaController arena;

  public void Init()
  {
    // For example, a count of 3 shows as "x:3".
    countText.text = string.Format ("x:{0}", count);
  }

  public void UseRepair()
  {
    if (count > 0)
    {
      count--;
      Init ();
      localPlayer.Repair (25);
    }
  }

  public void UseShield()
  {
    if (count > 0)
    {
      count--;
      Init ();
      localPlayer.ShieldOn ();
    }
  }

  public void CheckCanUseRocket()
  {
    // Runs every frame for the rocket button, so it greys out as soon as no bosses are tracked.
    if (RocketAimer.Instance.bosses.Count > 0)
    {
      btn.enabled = true;
      iconImage.color = activeColor;
    }
    else
    {
      iconImage.color = inactiveColor;
      btn.enabled = false;
    }
 
  }

  public void UseRocket()
  {
    if (count > 0)
    {
      count--;
      Init ();
      localPlayer.RocketOn (rocketPrefab);
    }
  }

  void Awake ()
  {
    if (isCheclrocket)
    {
      arena = FindObjectOfType<ArenaController> ();
    }
  }

  void Start ()
  {
    // localPlayer is set here, so the Use methods need Start to have run first.
    localPlayer = FinderForPlayer.Instance.playerCars [FinderForPlayer.Instance.curCar].GetComponent<pPlayer> ();
    arrow = localPlayer.arrow;
    btn = GetComponent<Button> ();
  }

  public void Save ()
  {
    // The key "Booster"+name is the one BoosterShopItem.Load reads, so counts carry between shop
    // and game.
    PlayerPrefs.SetInt ("Booster" + name, count);
  }

  void OnDestroy ()
  {
    Save ();
  }

  void Update ()
  {
    if (isCheclrocket)
    {
      CheckCanUseRocket ();
    }
  }
}
