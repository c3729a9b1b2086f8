// Stand-ins for the outside services the game talks to - the mobile ad plugin, a promotion
// service (interstitials and a more-apps page) and a leaderboard service. They are ad and sign-in
// services, not rebuilt: each keeps the little state its callers rely on and prints what a player
// would see.
using System;
using System.Collections.Generic;

// Stand-in for the Google Mobile Ads plugin: a banner, and an interstitial that is ready once
// loaded and used up when shown.
public static class GoogleMobileAdsPlugin
{
    static bool interstitialLoaded;
    // A device with no connection: a load fails and leaves no interstitial.
    public static bool offline;

    public static void ShowBannerView() { Console.WriteLine("banner shown"); }
    public static void HideBannerView() { Console.WriteLine("banner hidden"); }
    public static void LoadInterAd() { interstitialLoaded = !offline; }
    public static bool IsInterAdOK() { return interstitialLoaded; }

    public static void ShowInterAd()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        Console.WriteLine("interstitial shown");
    }
}

// Stand-in for the promotion service behind MyCBManager.
public static class PromoService
{
    public static void ShowInterstitial() { Console.WriteLine("promo interstitial shown"); }
    public static void ShowMoreApps() { Console.WriteLine("more apps page shown"); }
}

// Stand-in for the leaderboard service behind Leaderboards: keeps the best score of each board.
public static class LeaderboardService
{
    static readonly Dictionary<int, int> best = new Dictionary<int, int>();

    public static void Report(int board, int score)
    {
        if (!best.TryGetValue(board, out int old) || score > old) best[board] = score;
        Console.WriteLine("leaderboard " + board + " reported " + score);
    }

    public static void Show(int board)
    {
        best.TryGetValue(board, out int score);
        Console.WriteLine("leaderboard " + board + " best " + score);
    }
}
