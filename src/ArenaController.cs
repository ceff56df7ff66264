/*
 * Releases zombie waves in the arena. Every 10 seconds, while the spawn count is below maxZombies,
 * a coroutine releases zombInTime zombies 1.5 seconds apart at random gates. Each zombie's size is
 * rolled against bossChanse and sergChanse. Its ZombieController gets its index in the zombies
 * list and a reference back to this arena.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ArenaController : MonoBehaviour
{

  public GameObject[] spawnPoints;
  public GameObject[] smallZombies;
  public GameObject[] mediumZombies;
  public GameObject[] largeZombies;
  public List<GameObject> zombies;
  public float timer;
  int zombInTime;
  public int maxZombies;
  public int currentZombies;
  int gatesNumber;
  public int lastPointNumber;
  public int missionTime;
  public float bossChanse;
     public float sergChanse;
  void Awake ()
  {
    // Wave settings come from PlayerPrefs, with defaults of 2 gates, 5 zombies a wave, 10% medium,
    // 2% large and 30 for missionTime.
    gatesNumber = PlayerPrefs.GetInt ("gates", 2);
    zombInTime = PlayerPrefs.GetInt ("zombintime", 5);
     sergChanse= PlayerPrefs.GetFloat("srg",0.1f);
     bossChanse = PlayerPrefs.GetFloat ("bs", 0.02f);
     missionTime = PlayerPrefs.GetInt ("time", 30);
  }
  void Start ()
  {
    // Starting at -1 makes the first increment give 0, so currentZombies is always the index of
    // the entry just added to zombies.
    currentZombies = -1;
    zombies = new List<GameObject> ();
  }


  IEnumerator spawn ()
  {
    for (int i=0; i<zombInTime; i++)
    {
      yield return new WaitForSeconds (1.5f);
      currentZombies++;
      // Example with the defaults: a roll of 0.05 is above 0.02 but within 0.12, so a medium
      // zombie spawns. A roll of 0.5 gives a small one.
      float chanse = Random.Range (0, 1f);
      if (chanse <= bossChanse)
      {
        // The gate is drawn only from the first gatesNumber entries of spawnPoints.
        zombies.Add (Instantiate (largeZombies [Random.Range (0, largeZombies.Length)], spawnPoints [Random.Range (0, gatesNumber)].transform.position, Quaternion.identity) as GameObject);
        zombies [currentZombies].GetComponent<ZombieController> ().inListNumber = currentZombies;
        zombies [currentZombies].GetComponent<ZombieController> ().myArena = this;

      } else if (chanse <= bossChanse + sergChanse)
      { 
        zombies.Add (Instantiate (mediumZombies [Random.Range (0, mediumZombies.Length)], spawnPoints [Random.Range (0, gatesNumber)].transform.position, Quaternion.identity) as GameObject);
        zombies [currentZombies].GetComponent<ZombieController> ().inListNumber = currentZombies;
        zombies [currentZombies].GetComponent<ZombieController> ().myArena = this;
      } else
      {
        zombies.Add (Instantiate (smallZombies [Random.Range (0, smallZombies.Length)], spawnPoints [Random.Range (0, gatesNumber)].transform.position, Quaternion.identity) as GameObject);
        zombies [currentZombies].GetComponent<ZombieController> ().inListNumber = currentZombies;
        zombies [currentZombies].GetComponent<ZombieController> ().myArena = this;
      }


    }
  }
  void Update ()
  {
    if (Application.loadedLevel != 0)
    {
      timer -= Time.deltaTime;
      if (timer < 0)
      {
        timer = 10;
        // The cap is checked once per wave, not once per zombie.
        if (currentZombies < maxZombies)
        {
          StartCoroutine (spawn ());

        }
      }
    }

  }

}
