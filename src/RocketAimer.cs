using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the live bosses, the objects tagged "Boss", that a rocket can be aimed at.
/// </summary>
public class RocketAimer : MonoBehaviour
{
    public List<GameObject> bosses = new List<GameObject>();

    static RocketAimer _instance;
    public static RocketAimer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RocketAimer>();
            }
            return _instance;
        }
    }

    void Update()
    {
        bosses = new List<GameObject>(GameObject.FindGameObjectsWithTag("Boss"));
    }
}
