using UnityEngine;

/// <summary>
/// Hides gos whenever this object is enabled.
/// </summary>
public class HideObjectsOnEnable : MonoBehaviour
{
    public GameObject[] gos;

    void OnEnable()
    {
        foreach (GameObject go in gos)
        {
            go.SetActive(false);
        }
    }
}
