/*
 * Two interstitial variants: Display is 0 and Video is 1.
 */
namespace CI.WSANative.Advertising
{
    public enum WSAInterstitialAdVariant
    {
        Display,
        Video,
    }
}
