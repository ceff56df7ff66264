/*
 * Node of the car route graph; returns a uniformly random neighbour, or null when there are none.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    public Waypoint[] neighbours;

    public Waypoint GetRandomNeigbour()
    {
        if (neighbours.Length > 0)
        {
            return neighbours[Random.Range(0, neighbours.Length)];
        }
        return null;
    }
}
