// A plain stand-in for the ad service (GoogleMobileAds.Api): no network, an ad loads at once, and
// showing one prints that it was shown and then closes it.
using System;

namespace GoogleMobileAds.Api;

public class AdRequest
{
    public class Builder
    {
        public AdRequest Build() => new AdRequest();
    }
}

public class InterstitialAd
{
    string adUnitId;
    bool loaded;

    public event EventHandler<EventArgs> OnAdClosed;

    public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
    public void LoadAd(AdRequest request) => loaded = true;
    public bool IsLoaded() => loaded;

    public void Show()
    {
        Console.WriteLine("interstitial " + adUnitId + " shown");
        loaded = false;
        OnAdClosed?.Invoke(this, EventArgs.Empty);
    }
}
