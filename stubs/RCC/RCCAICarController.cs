// Stand-in for the car-physics package's AI driver: each fixed step it drives its transform toward
// its waypoints container at no more than maximumSpeed (km/h), stopping within nextWaypointPassRadius.
using UnityEngine;

public class RCCAICarController : MonoBehaviour
{
    public RCCAIWaypointsContainer waypointsContainer;
    public float nextWaypointPassRadius = 10f;
    public float maximumSpeed = 60f;

    void FixedUpdate()
    {
        if (waypointsContainer == null)
        {
            return;
        }
        Vector3 way = waypointsContainer.transform.position - transform.position;
        way.y = 0f;
        float distance = way.magnitude;
        if (distance > nextWaypointPassRadius)
        {
            transform.LookAt(transform.position + way);
            transform.position += way.normalized * Mathf.Min(maximumSpeed / 3.6f * Time.deltaTime, distance - nextWaypointPassRadius);
        }
    }
}
