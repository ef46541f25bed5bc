// Stand-in for the ConsoliAds ad service: prints what it would show.
using System;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowBanner(int placeIndex) => Console.WriteLine("Ads: banner " + placeIndex);
    public void HideBanner() => Console.WriteLine("Ads: banner hidden");
    public void ShowInterstitial(int placeIndex) => Console.WriteLine("Ads: interstitial " + placeIndex);
}
