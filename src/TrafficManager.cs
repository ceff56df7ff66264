/*
 * Update fills the tracked list up to carCount by copying carPrefab onto a random entry of
 * waypoints, taking that waypoint's position and rotation. Each new car's CivilianCar is handed
 * the same waypoint as its current one. Instance finds the manager in the scene on first use and
 * caches it, which is how other code reaches DestroyCar.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps carCount civilian cars alive. A new car starts at a random waypoint, heading for it.
/// </summary>
public class TrafficManager : MonoBehaviour
{
    public GameObject carPrefab;
    public Waypoint[] waypoints;
    public int carCount;
    List<GameObject> cars = new List<GameObject>();

    static TrafficManager _instance;
    public static TrafficManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TrafficManager>();
            }
            return _instance;
        }
    }

    void Update()
    {
        while (cars.Count < carCount)
        {
            Waypoint waypoint = waypoints[Random.Range(0, waypoints.Length)];
            GameObject car = Instantiate(carPrefab, waypoint.transform.position, waypoint.transform.rotation);
            car.GetComponent<CivilianCar>().currentWaypoint = waypoint;
            cars.Add(car);
        }
    }

    public void DestroyCar(GameObject car)
    {
        // Only cars removed here stop being counted, so a car destroyed any other way is never
        // replaced; with carCount 5, removing one here makes the next Update spawn exactly one.
        cars.Remove(car);
        Destroy(car);
    }
}
