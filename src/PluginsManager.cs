/*
 * Puts the game's calls into third-party plugins behind static methods: showing ads and the
 * more-apps page, and restoring completed Apple in-app purchases. While the component is enabled,
 * it logs the Chartboost interstitial events, and OnEnable also starts AdMob ads.
 */
using UnityEngine;
using ChartboostSDK;

public class PluginsManager : MonoBehaviour
{

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps each handler registered once per
    /// enable, so the static Chartboost events never reach a disabled component.
    /// </summary>
    void OnEnable() {
        Debug.Log( "On enable" );
        // Listen to all impression-related events
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        AdmobAds.Instance.InitializeAds();
    }
    public static void SetAllKeys() {
    }

    public static string AppVersion() {
        return "1.0";
    }

    public static void Chartboost_ShowMoreApps() {
        Chartboost.showMoreApps( CBLocation.Default );
    }

    /// <summary>
    /// Despite its name, this shows the AdMob interstitial through AdmobAds, not a Chartboost one.
    /// </summary>
    public static void Chartboost_ShowInter() {
        AdmobAds.Instance.ShowInterAd();
    }

    /// <summary>
    /// Asks AppleIAP to replay purchases already completed on the account.
    /// </summary>
    public static void RestoreStoreKitTransactions() {
        AppleIAP.Instance().RestoreCompletedTransactions();
    }

    public static void Flurry_LogEvent( string logString ) {
    }

    #region Event Handlers
    void didFailToLoadInterstitial( CBLocation location, CBImpressionError error ) {
        Debug.Log( string.Format( "didFailToLoadInterstitial: {0} at location {1}", error, location ) );
    }

    void didDismissInterstitial( CBLocation location ) {
        Debug.Log( "didDismissInterstitial: " + location );
    }

    void didCloseInterstitial( CBLocation location ) {
        Debug.Log( "didCloseInterstitial: " + location );
    }

    void OnDisable() {
        Debug.Log( "On disable" );
        // Remove event handlers
        Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial -= didDismissInterstitial;
        Chartboost.didCloseInterstitial -= didCloseInterstitial;
    }
    #endregion
}
