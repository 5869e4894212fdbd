/*
 * Three horizontal positions, implicitly numbered 0 (Left) to 2 (Centre).
 */
namespace CI.WSANative.Advertising
{
    public enum WSAAdHorizontalPlacement
    {
        Left,
        Right,
        Centre,
    }
}
