// A stand-in for the ads service, not the service itself: no network; each call prints what the
// player would have been shown or sent to.
using System;

public static class TsAdsManager
{
    public static void ShowAdmobInterstitial()
    {
        Console.WriteLine("Ads: an interstitial ad would show here");
    }

    public static void LoadMoreFun()
    {
        Console.WriteLine("Ads: the player would be sent to more games");
    }

    public static void RateUs()
    {
        Console.WriteLine("Ads: the player would be sent to rate the game");
    }
}
