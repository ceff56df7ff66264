// Stand-in for the analytics service: each event is printed as one line beginning "Flurry".
using UnityEngine;

public class LANRIDORFlurry
{
    public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();

    public void pSetEventStr(string eventName)
    {
        Debug.Log("Flurry " + eventName);
    }

    public void pSetEventKeyVal(string eventName, string value)
    {
        Debug.Log("Flurry " + eventName + ": " + value);
    }

    public void pSetEventNameKeyVal(string eventName, string key, string value)
    {
        Debug.Log("Flurry " + eventName + ": " + key + " = " + value);
    }
}
