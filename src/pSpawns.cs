using UnityEngine;

/// <summary>
/// The shared bandit spawn timer: t counts down and rests at exactly 0 until a pSpawn resets it.
/// </summary>
public class pSpawns : MonoBehaviour
{
    public float timeDelay;
    public float t;
    public bool on;
    public GameObject[] Booster;
    public GameObject[] CarAI;
    public int currentBotOnScene;
    public int maxBots;

    void Update()
    {
        currentBotOnScene = FindObjectsOfType<Bandit>().Length;
        t -= Time.deltaTime;
        if (t <= 0)
        {
            t = 0;
            on = true;
        }
    }

    public bool CheckCanSpawn()
    {
        return currentBotOnScene < maxBots;
    }
}
