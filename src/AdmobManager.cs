using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour {

    public string adUnitId;
    public BannerView bannerView;

    // Not reached once a purchase was made: MainMenu turns this object off first.
    void Start () {
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    void OnDisable () {
        if (bannerView != null) bannerView.Destroy();
    }
}
