/*
 * Holds an int and an ArenaController reference, with no behaviour.
 */
using UnityEngine;

public class ZombieController : MonoBehaviour
{
    public int inListNumber;
    public ArenaController myArena;
}
