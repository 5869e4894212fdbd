/*
 * Three vertical positions, implicitly numbered 0 (Top) to 2 (Centre).
 */
namespace CI.WSANative.Advertising
{
    public enum WSAAdVerticalPlacement
    {
        Top,
        Bottom,
        Centre,
    }
}
