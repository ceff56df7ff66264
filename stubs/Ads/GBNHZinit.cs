// Stand-in for the ad service's settings: the privacy URL and the named values are what the host
// configured ("" and 0 when not set).
using System.Collections.Generic;

public class GBNHZinit
{
    public static string privacyPolicyUrl = "";
    public static readonly Dictionary<string, float> delays = new Dictionary<string, float>();

    public static string GetPrivacyPolicyUrl()
    {
        return privacyPolicyUrl;
    }

    public static float GetDelay(string name)
    {
        float value;
        return delays.TryGetValue(name, out value) ? value : 0f;
    }
}
