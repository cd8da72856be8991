using GoogleMobileAds.Common.Mediation.AppLovin;
using GoogleMobileAds.Android.Mediation.AppLovin;

namespace GoogleMobileAds.Mediation
{

    /// <summary>
    /// Class for vending implementations of the AppLovin API.
    /// </summary>
    public class AppLovinClientFactory
    {

        public static IAppLovinClient AppLovinInstance()
        {
            // Hands out AppLovinClient.Instance; callers see only the IAppLovinClient interface.
            return AppLovinClient.Instance;
        }
    }
}
