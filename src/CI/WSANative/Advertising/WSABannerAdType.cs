/*
 * Two banner choices, implicitly numbered 0 (AdDuplex) and 1 (Microsoft).
 */
namespace CI.WSANative.Advertising
{
    public enum WSABannerAdType
    {
        AdDuplex,
        Microsoft,
    }
}
