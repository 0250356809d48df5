// Stand-in for the Google Mobile Ads SDK: no ad server; a banner only logs a line when shown or hidden.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(), SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public bool IsLoaded { get; private set; }
        public bool IsShowing { get; private set; }

        // Loading also shows the banner, as the SDK does.
        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
            Show();
        }

        public void Show()
        {
            IsShowing = true;
            Debug.Log("banner shown " + adUnitId);
        }

        public void Destroy()
        {
            IsShowing = IsLoaded = false;
            Debug.Log("banner hidden " + adUnitId);
        }
    }
}
