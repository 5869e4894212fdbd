/*
 * Three interstitial choices, numbered 0 (AdDuplex) through 2 (Vungle) by order.
 */
namespace CI.WSANative.Advertising
{
    public enum WSAInterstitialAdType
    {
        AdDuplex,
        Microsoft,
        Vungle,
    }
}
