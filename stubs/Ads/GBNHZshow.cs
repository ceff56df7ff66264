// Stand-in for the ad service's interstitials: Show prints "Interstitial <tag>".
using UnityEngine;

public class GBNHZshow
{
    public static readonly GBNHZshow Instance = new GBNHZshow();

    public void Show(string tag)
    {
        Debug.Log("Interstitial " + tag);
    }
}
