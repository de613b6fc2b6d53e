// Stand-in for the Google Mobile Ads plug-in: an interstitial is loaded by LoadAd, and Show
// prints its ad unit and uses the ad up; a shown interstitial is used once and loads no more.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded, shown;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = request != null && !shown;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            shown = true;
            Engine.Event("ad admob " + adUnitId);
        }
    }
}
