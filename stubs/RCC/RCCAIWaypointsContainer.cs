// Stand-in for the car-physics package's waypoint container: the AI driver heads for its position.
using UnityEngine;

public class RCCAIWaypointsContainer : MonoBehaviour
{
}
