using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The reward button: a click shows the loading mark and starts a GBNHZshowReward for this button.
/// </summary>
public class GBNHZbtnReward : MonoBehaviour
{
    public GameObject loading;
    public int rewardType = 1;
    public UnityEvent onShow = new UnityEvent();

    public void OnClick()
    {
        loading.SetActive(true);
        GBNHZshowReward reward = new GameObject("GBNHZshowReward").AddComponent<GBNHZshowReward>();
        reward.btn = gameObject;
        reward.rewardType = rewardType;
    }

    public void EndLoading()
    {
        loading.SetActive(false);
    }
}
