// Stand-in for the car-physics package's car controller: a plain component.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
}
