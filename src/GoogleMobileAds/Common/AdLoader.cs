namespace GoogleMobileAds.Common
{
    using System;
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    /// <summary>
    /// The platform side of an ad loader. Results arrive through the failure or loaded events, not
    /// through a return value.
    /// </summary>
    public interface IAdLoaderClient
    {
      event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

      event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

      void LoadAd(AdRequest request);
    }

    /// <summary>
    /// The ICustomNativeTemplateClient interface defines the type of object exposed by
    /// NativeTemplateAdLoaders created by AdLoader.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
      string GetTemplateId();

      /// <summary>
      /// Asset keys are names, and GetAvailableAssetNames lists the valid ones.
      /// </summary>
      byte[] GetImageByteArray(string key);

      List<string> GetAvailableAssetNames();

      string GetText(string key);

      void PerformClick(string assetName);

      void RecordImpression();
    }
}
