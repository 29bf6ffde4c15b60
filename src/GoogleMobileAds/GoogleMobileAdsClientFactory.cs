/*
 * Builds banner and interstitial ad clients, always returning the Android implementations, with
 * the caller's listener passed into each one.
 */
using UnityEngine;

using GoogleMobileAds.Common;
using GoogleMobileAds.Android;

namespace GoogleMobileAds
{
    internal class GoogleMobileAdsClientFactory
    {
        public GoogleMobileAdsClientFactory()
        {
        }
        internal static IGoogleMobileAdsBannerClient
                GetGoogleMobileAdsBannerClient(IAdListener listener) {
            return new AndroidBannerClient(listener);
        }

        internal static IGoogleMobileAdsInterstitialClient
                GetGoogleMobileAdsInterstitialClient(IAdListener listener)
        {
            return new AndroidInterstitialClient(listener);
        }
    }
}
