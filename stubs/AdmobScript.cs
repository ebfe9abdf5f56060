// Stand-in for the AdMob wrapper, an ad service: it only keeps and prints whether a banner and interstitials are shown.
using UnityEngine;

public class AdmobScript : MonoBehaviour
{
    public bool bannerLoaded;
    public bool bannerShown;
    public bool interstitialLoaded;
    public int interstitialsShown;

    void Say(string call)
    {
        print(name + ": " + call);
    }

    public void RequestBanner()
    {
        bannerLoaded = true;
        Say("RequestBanner");
    }

    public void ShowBanner()
    {
        bannerShown = true;
        Say("ShowBanner");
    }

    public void HideBanner()
    {
        if (bannerShown)
        {
            Say("HideBanner");
        }
        bannerShown = false;
    }

    public void DestroyBanner()
    {
        bannerLoaded = false;
        bannerShown = false;
        Say("DestroyBanner");
    }

    public void RequestInterstitial()
    {
        interstitialLoaded = true;
        Say("RequestInterstitial");
    }

    public void ShowInterstitial()
    {
        interstitialsShown++;
        Say("ShowInterstitial");
    }
}
