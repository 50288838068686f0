// A plain stand-in for the ads and in-app purchase service, which is not here: it shows no ad and buys nothing, so
// GunSelection's purchase and reward callbacks are never called from it.
using UnityEngine;

public class AdsInappManager : MonoBehaviour
{
    public void showInterstitialAd() => Debug.Log("No ad service here: no interstitial ad");

    public void showMoreApps() => Debug.Log("No ad service here: no more apps");
}
