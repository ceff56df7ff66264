using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the mission's seconds down and shows them in its Text. At 0 the player loses, once.
/// </summary>
public class TimerMission : MonoBehaviour
{
    public int s;
    float t;
    bool lost;

    void Update()
    {
        t += Time.deltaTime;
        if (t >= 1f)
        {
            t -= 1f;
            if (s > 0)
            {
                s--;
            }
        }
        GetComponent<Text>().text = s.ToString();
        if (s <= 0 && !lost)
        {
            lost = true;
            FinderForPlayer.Instance.playerCars[FinderForPlayer.Instance.curCar].GetComponent<pPlayer>().Lose();
        }
    }
}
