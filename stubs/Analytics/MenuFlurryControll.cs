// Stand-in for the analytics service's menu events: each is printed as one line beginning "Flurry".
using UnityEngine;

public class MenuFlurryControll
{
    public static readonly MenuFlurryControll Instance = new MenuFlurryControll();

    public void MG()
    {
        Debug.Log("Flurry More Games");
    }

    public void Yt()
    {
        Debug.Log("Flurry YouTube");
    }
}
