// Stand-in for the car-physics package's car camera: a plain component.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
}
