/*
 * Keeps the game scene's player cars and mode settings and decides win and loss. Awake turns on
 * only the car whose index is saved under "CurrentCar" and stores the positions of all
 * "Spawn"-tagged objects in vspawns. CheckWin scans SpawnEnemyCar's list for non-aggressive cars,
 * and WaitLose reports a loss after a delay; both act on the active car's pPlayer. Instance finds
 * the component lazily and caches it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the game scene's player cars and settings. Only the saved CurrentCar is set active.
/// </summary>
public class FinderForPlayer : MonoBehaviour
{
    [System.Serializable]
    public class PlayerInfo
    {
        public int LevelCurrent;
    }

    public GameObject[] playerCars;
    public int curCar;
    public int enemyPower;
    public PlayerInfo playerInfo;
    public bool isSurvival;
    public TimerMission timerMission;
    public float survivalTimerAdd;
    public GameObject energyShield;
    public GameObject gameUI;
    public Vector3[] vspawns;
    public float loseDelay = 1f;

    static FinderForPlayer _instance;
    public static FinderForPlayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FinderForPlayer>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        // A missing key reads as 0, so with no save the first car is used.
        curCar = PlayerPrefs.GetInt("CurrentCar");
        for (int i = 0; i < playerCars.Length; i++)
        {
            playerCars[i].SetActive(i == curCar);
        }
        GameObject[] spawns = GameObject.FindGameObjectsWithTag("Spawn");
        vspawns = new Vector3[spawns.Length];
        for (int i = 0; i < spawns.Length; i++)
        {
            vspawns[i] = spawns[i].transform.position;
        }
    }

    /// <summary>
    /// Outside survival, the player wins once no target car (one that is not aggressive) is left.
    /// </summary>
    public void CheckWin()
    {
        // Survival never wins through this check.
        if (isSurvival)
        {
            return;
        }
        // Returns at the first non-aggressive car it finds. With none left, or an empty list, the
        // active car wins.
        foreach (GameObject car in SpawnEnemyCar.Instance.civCars)
        {
            if (!car.GetComponent<BotCarController>().isAggro)
            {
                return;
            }
        }
        playerCars[curCar].GetComponent<pPlayer>().Win();
    }

    /// <summary>
    /// Run as a coroutine: the loss comes loseDelay seconds later, 1 by default.
    /// </summary>
    public IEnumerator WaitLose()
    {
        yield return new WaitForSeconds(loseDelay);
        playerCars[curCar].GetComponent<pPlayer>().Lose();
    }
}
