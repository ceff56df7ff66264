using UnityEngine;

/// <summary>
/// Marks a pick-up, which the radar shows in blue.
/// </summary>
public class Coin : MonoBehaviour
{
}
