/// <summary>
/// Contract for objects that can be frozen or have status effects switched on or off.
/// </summary>
public interface IAffectable
{
    void Freeze(bool active);
    void StatusAffectChange(StatusAffector affect, bool active);
}
