// Stand-in for the analytics service's in-game events: each is printed as one line beginning "Flurry".
using UnityEngine;

public class GameFlurryController
{
    public static readonly GameFlurryController Instance = new GameFlurryController();

    public void MGPause()
    {
        Debug.Log("Flurry More Games Pause");
    }

    public void YTPause()
    {
        Debug.Log("Flurry YouTube Pause");
    }
}
