/*
 * Fetches a Heyzap incentivized ad on Awake, then polls each frame on unscaled time until the ad
 * is available or the wait runs out. In both cases it ends the button's loading state and destroys
 * itself. Start registers a display listener that silences time and audio while the ad shows and,
 * on hide, restores them and grants the reward.
 */
using System;
using Heyzap;
using UnityEngine;

public class GBNHZshowReward : MonoBehaviour
{
	public GameObject btn;

	public int rewardType;

	private bool isPause;

	private float t;

	/// <summary>
	/// Seconds from ShowReward until the wait gives up; Update only checks availability once fewer
	/// than 2 remain, so after 1.5 seconds.
	/// </summary>
	private float loadtime = 3.5f;

	private float updatetime = 10000f;

	private void Awake()
	{
		loadtime = 3.5f;
		updatetime = 10000f;
		ShowReward();
	}

	private void GetReward()
	{
		btn.GetComponent<GBNHZbtnReward>().onShow.Invoke();
		// Adds the configured amount for this reward type to the saved money, truncated to int
		// first.
		PlayerPrefs.SetFloat("%MONEY%", PlayerPrefs.GetFloat("%MONEY%") + (int)GBNHZinit.GetDelay("reward" + rewardType));
		if (rewardType == 1)
		{
			if (Application.loadedLevel == 0)
			{
				TrainSelect.Instance.scoreadd += (int)GBNHZinit.GetDelay("reward1");
				TrainSelect.Instance.Score.text = TrainSelect.Instance.scoreadd.ToString();
				LANRIDORFlurry.Instance.pSetEventStr("Gold Earned Shop");
			}
			else
			{
				FinderForPlayer.Instance.playerCars[FinderForPlayer.Instance.curCar].GetComponent<pPlayer>().scores += (int)GBNHZinit.GetDelay("reward1");
				LANRIDORFlurry.Instance.pSetEventStr("Gold Earned Shop");
			}
		}
		else if (rewardType == 2)
		{
		}
	}

	private void Start()
	{
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag)
		{
			if (adState.Equals("show"))
			{
				PauseOn();
			}
			if (adState.Equals("hide"))
			{
				PauseOff();
				GetReward();
			}
			if (adState.Equals("click"))
			{
			}
			if (adState.Equals("failed"))
			{
			}
			if (adState.Equals("available"))
			{
			}
			if (adState.Equals("fetch_failed"))
			{
			}
			if (adState.Equals("audio_starting"))
			{
			}
			if (adState.Equals("audio_finished"))
			{
			}
		};
		HZIncentivizedAd.SetDisplayListener(listener);
	}

	private void PauseOn()
	{
		// Remembers a pause that existed before the ad, so PauseOff leaves the game paused.
		if (Time.timeScale == 0f)
		{
			isPause = true;
		}
		Time.timeScale = 0f;
		AudioListener.volume = 0f;
	}

	private void PauseOff()
	{
		Time.timeScale = 1f;
		if (isPause)
		{
			Time.timeScale = 0f;
			isPause = false;
		}
		AudioListener.volume = 1f;
	}

	public void ShowReward()
	{
		t = loadtime;
		HZIncentivizedAd.Fetch();
	}

	private void Update()
	{
		t -= Time.unscaledDeltaTime;
		if (t >= 2f)
		{
			return;
		}
		if (t < 0f)
		{
			btn.GetComponent<GBNHZbtnReward>().EndLoading();
			Destroy(gameObject);
		}
		if (HZIncentivizedAd.IsAvailable())
		{
			t = updatetime;
			HZIncentivizedAd.Show();
			btn.GetComponent<GBNHZbtnReward>().EndLoading();
			Destroy(gameObject);
		}
	}
}
