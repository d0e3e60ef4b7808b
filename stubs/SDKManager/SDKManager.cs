// Stand-in for the ad SDK manager: shows no ad, it only counts the requests.
public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    static readonly SDKManager instance = new SDKManager();
    public int interstitialRequests;

    public static SDKManager Instance() { return instance; }
    public void ShowInterstitialAds(InterstitialAdsType type) { interstitialRequests++; }
}
