// Plain stand-in for the Google Mobile Ads SDK's AppLovin mediation (no ad network here).

namespace GoogleMobileAds.Common.Mediation.AppLovin
{
    public interface IAppLovinClient
    {
        void Initialize();
    }
}

namespace GoogleMobileAds.Android.Mediation.AppLovin
{
    using GoogleMobileAds.Common.Mediation.AppLovin;

    public class AppLovinClient : IAppLovinClient
    {
        private static readonly AppLovinClient instance = new AppLovinClient();

        private AppLovinClient()
        {
        }

        public static AppLovinClient Instance
        {
            get { return instance; }
        }

        public void Initialize()
        {
            System.Console.WriteLine("AppLovin stand-in initialized (no ad network).");
        }
    }
}

namespace GoogleMobileAds.Api.Mediation.AppLovin
{
    public static class AppLovin
    {
        public static void Initialize()
        {
            // global:: because "Mediation" here would mean GoogleMobileAds.Api.Mediation.
            global::GoogleMobileAds.Mediation.AppLovinClientFactory.AppLovinInstance().Initialize();
        }
    }
}
