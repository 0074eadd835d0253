/*
 * Declares ad enums and two client interfaces. A template client gives a template's id, its asset
 * names, text and image bytes by key, and click and impression recording. A loader client takes an
 * AdRequest and exposes one event for load failures and one for loaded custom native template ads.
 */
namespace GoogleMobileAds.Api
{
    using System;

    using GoogleMobileAds.Common;

    public enum NativeAdType
    {
        CustomTemplate
    }

    public enum Gender
    {
        /// <summary>
        /// Explicit values keep each member's number fixed even if members are reordered.
        /// </summary>
        Unknown   = 0,
        Male      = 1,
        Female    = 2
    }
}

namespace GoogleMobileAds.Common
{
    using System;
    using System.Collections.Generic;

    using GoogleMobileAds.Api;

    using AOT;

    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }

    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs>
          OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs>
          OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
