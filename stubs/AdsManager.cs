// Stand-in for the ad service: shows no ad, prints a line naming the one it would show or hide.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public bool bannerShown;

    public void showBanner()
    {
        bannerShown = true;
        Console.WriteLine("Ad: banner shown");
    }

    public void hideBanner()
    {
        bannerShown = false;
        Console.WriteLine("Ad: banner hidden");
    }

    public void showHeyzapUnity()
    {
        Console.WriteLine("Ad: Heyzap/Unity ad shown");
    }

    public void showUnityAdmob()
    {
        Console.WriteLine("Ad: Unity/AdMob ad shown");
    }

    public void showUnityHeyzap()
    {
        Console.WriteLine("Ad: Unity/Heyzap ad shown");
    }

    public void ShowInterstitail()
    {
        Console.WriteLine("Ad: interstitial shown");
    }
}
