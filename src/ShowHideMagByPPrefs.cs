/*
 * Picks, on each load, which of two object groups is active from the saved "MM" preference. A
 * value of 1 or no key shows the menu group, and -1 shows the other group.
 */
using UnityEngine;

public class ShowHideMagByPPrefs : MonoBehaviour
{
    public GameObject[] gosmenu;
    public GameObject[] gosmag;

    public bool showhide = false;

    /// <summary>
    /// Stores 1 for true and -1 for false, which Awake reads on the next load.
    /// </summary>
    public void SetMM(bool b)
    {
        if (b == true) { PlayerPrefs.SetInt("MM", 1); }
        if (b == false) { PlayerPrefs.SetInt("MM", -1); }
    }

    /// <summary>
    /// Resets the flag to 1 so the next launch opens with the menu group.
    /// </summary>
    void OnApplicationQuit()
    {
        SetMM(true);
    }


    void Awake()
    {
        if (PlayerPrefs.HasKey("MM"))
        {
            // A stored value other than 1 or -1 matches neither branch and leaves every object as
            // the scene set it.
            if (PlayerPrefs.GetInt("MM") == 1)
            {
                foreach (GameObject go in gosmenu)
                {
                    go.SetActive(true);
                }
                foreach (GameObject go in gosmag)
                {
                    go.SetActive(false);
                }
            }
            else if (PlayerPrefs.GetInt("MM") == -1)
            {
                foreach (GameObject go in gosmenu)
                {
                    go.SetActive(false);
                }
                foreach (GameObject go in gosmag)
                {
                    go.SetActive(true);
                }
            }
        }
        else
        {
            foreach (GameObject go in gosmenu)
            {
                go.SetActive(true);
            }
            foreach (GameObject go in gosmag)
            {
                go.SetActive(false);
            }
        }
    }
}
