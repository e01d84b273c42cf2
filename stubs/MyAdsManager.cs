// Stand-in for the ad service's banner (MyAdsManager): shows no ad, only keeps whether the banner is shown, for the host to read.
public static class MyAdsManager
{
    public static bool BannerShown { get; private set; }
    public static void ShowBanner() => BannerShown = true;
    public static void HideBanner() => BannerShown = false;
}
