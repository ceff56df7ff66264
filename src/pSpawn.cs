/*
 * Acts as a spawn point that, while the shared pSpawns timer is 0 and the player is 47 to 70 units
 * away, may create a bot car and a booster 3 units above itself.
 */
using UnityEngine;

public class pSpawn : MonoBehaviour {

    public bool on; //нужно ли спавнить?
    Transform trpl;
    pSpawns spwns;
    GameObject go;
    float t; //время до спавна
    public float tdelay; //ожидание
    int ttt;
    float dst1; //дистанция до игрока
    float dst2; //дистанция до игрока
    float dst;
    void Start()
    {
        dst1 = 47;
        dst2 = 70;
        trpl = GameObject.Find("PlayerCar" + PlayerPrefs.GetInt("CurrentCar")).GetComponent<Transform>();
        spwns = GameObject.Find("SpawnBots").GetComponent<pSpawns>();
        t = spwns.timeDelay;
        // Removing the mesh leaves the point invisible during play.
        Destroy(GetComponent<MeshRenderer>());
    }

    void Update()
    {
        tdelay -= Time.deltaTime;
        if (tdelay < 0) tdelay = 0;
        // Every point reads the same timer, so the first one to spawn resets it and the others
        // wait.
        if (spwns.t == 0)
        {
            dst = Vector3.Distance(transform.position, trpl.position);
            // Each qualifying point has a 90% chance per frame while the timer stays at 0.
            if (Random.Range(0, 100) < 90 && dst > dst1 && dst < dst2)
            {
                Debug.Log("CreateBot");
                if (spwns.CheckCanSpawn())
                {
                    if (Random.Range(0, 50) < 50) go = Instantiate(spwns.Booster[Random.Range(0, spwns.Booster.Length)], transform.position + new Vector3(0, 3, 0), Quaternion.Euler(0, 90, 270));
                    // Counts the bot that CheckCanSpawn weighs on later calls.
                    spwns.currentBotOnScene++;
                    go = Instantiate(spwns.CarAI[Random.Range(0, spwns.CarAI.Length)], transform.position + new Vector3(0, 3, 0), Quaternion.identity);
                    spwns.on = false;
                    spwns.t = spwns.timeDelay;
                }
            }
        }
    }
}
