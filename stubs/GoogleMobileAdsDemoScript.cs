// Stand-in for Google Mobile Ads' GoogleMobileAdsDemoScript: there is no ad network here; it loads and shows nothing.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void RequestBanner()
    {
    }

    public void RequestInterstitial()
    {
    }

    public void ShowInterstitial()
    {
    }
}
