/*
 * Spawns each bots[i] at points[i] on Start and records the copies in civCars. Every frame it has
 * the active player car run CheckEnemy. In survival it respawns any slot whose last copy is no
 * longer in civCars, so removal from that list is what triggers a replacement.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns bots[i] at points[i] and lists them in civCars. In survival a lost car is replaced, so the
/// count stays.
/// </summary>
public class SpawnEnemyCar : MonoBehaviour
{
    public GameObject[] bots;
    public Transform[] points;
    public List<GameObject> civCars = new List<GameObject>();
    /// <summary>
    /// The latest copy for each point, used to tell whether that slot's car is still listed.
    /// </summary>
    GameObject[] spawned;

    static SpawnEnemyCar _instance;
    public static SpawnEnemyCar Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SpawnEnemyCar>();
            }
            return _instance;
        }
    }

    void Start()
    {
        spawned = new GameObject[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            Spawn(i);
        }
    }

    void Spawn(int i)
    {
        // Uses the point's rotation as well as its position, so bots[] must be at least as long as
        // points[].
        spawned[i] = Instantiate(bots[i], points[i].position, points[i].rotation);
        civCars.Add(spawned[i]);
    }

    void Update()
    {
        FinderForPlayer.Instance.playerCars[FinderForPlayer.Instance.curCar].GetComponent<pPlayer>().CheckEnemy();
        if (FinderForPlayer.Instance.isSurvival)
        {
            for (int i = 0; i < points.Length; i++)
            {
                if (!civCars.Contains(spawned[i]))
                {
                    Spawn(i);
                }
            }
        }
    }
}
