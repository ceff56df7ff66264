/*
 * Sells a booster for player score. Each purchase raises the price by costUp, adds one to the
 * owned count, and copies the count to the linked in-game BoosterScreen. Every shop item then
 * refreshes its affordability colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterShopItem : MonoBehaviour
{
	public string name;
	public Text nameText;
	public Image icon;
	public Text costText;
	public float costValue;
	public float costUp;
	public float countValue;
	public Text countText;
	public Image fon;
	public Color activeColor;
	public Color inactiveColor;
	private pPlayer localPlayer;
	public BoosterScreen inGameBtn;


	public void Init ()
	{
		costText.text = costValue.ToString ();
		countText.text = countValue.ToString ();
		if (CheckCanBuy ())
		{
			fon.color = activeColor;
		}
		else
		{
			fon.color = inactiveColor;
		}
	}

	public bool CheckCanBuy ()
	{
		if (localPlayer.scores >= costValue)
		{
			return true;
		}
		return false;
	}

	public void Buy ()
	{
		if (CheckCanBuy ())
		{
            GBNHZshow.Instance.Show("upgrade");
            localPlayer.scores -= costValue;          
          
			// Example: a cost of 100 with costUp 50 makes the next purchase cost 150.
			costValue += costUp;
			countValue ++;
			LANRIDORFlurry.Instance.pSetEventKeyVal ("Buy Booster", name);


			inGameBtn.count = (int)countValue;
			inGameBtn.Init ();
			// The score just dropped, so every item must recheck whether it is still affordable.
			var otherBoosters = GameObject.FindObjectsOfType<BoosterShopItem> ();
			for (int i=0; i<otherBoosters.Length; i++)
			{
				otherBoosters [i].Init ();
			}
			Init ();
		}
	}

	void Start ()
	{
       localPlayer = FinderForPlayer.Instance.playerCars [FinderForPlayer.Instance.curCar].GetComponent<pPlayer> ();
      
        Load();

        Init ();
		// Giving the button this name makes both sides use the same PlayerPrefs key.
		inGameBtn.name = name;
		inGameBtn.count = (int)countValue;
		inGameBtn.Init();
		nameText.text = name;
	}

	public void Load ()
	{
		// This reads an int but stores it in the float countValue, with 0 for a booster never
		// bought.
		countValue = PlayerPrefs.GetInt("Booster"+name,0);
	}

	void Update ()
	{

	}
}
