// Stand-in for the rewarded-video ad network: Fetch makes an ad available; Show of an available ad
// tells the listener "show", then "hide", and the ad is used up.
namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;
        static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            available = true;
        }

        public static bool IsAvailable()
        {
            return available;
        }

        public static void Show()
        {
            if (available && listener != null)
            {
                available = false;
                listener("show", "");
                listener("hide", "");
            }
        }
    }
}
