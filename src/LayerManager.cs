/*
 * Looks up layer numbers by name once, when the class is first used, and builds layer bit masks
 * from them.
 */
using UnityEngine;

public static class LayerManager{
    public static readonly int _lDefault = LayerMask.NameToLayer("Default");
    public static readonly int _lHitable = LayerMask.NameToLayer("HitableObject");
    public static readonly int _lDrop = LayerMask.NameToLayer("Drop");
    public static readonly int _lPlayer = LayerMask.NameToLayer("Player");
    public static readonly int _lBlocker = LayerMask.NameToLayer("Blocker");
    public static readonly int _lFloor = LayerMask.NameToLayer("Floor");
    public static readonly int _lEnemySearch = LayerMask.NameToLayer("EnemySearchTrigger");
    public static readonly int _lGUI = LayerMask.NameToLayer("GUI");

    public static readonly int _bulletLMHitable = 1 << _lHitable;
    public static readonly int _bulletLMFloor = 1 << _lFloor;
    
    /// <summary>
    /// Shift binds before OR, so this mask has both bits set; for example, layers 8 and 9 give 256
    /// | 512 = 768.
    /// </summary>
    public static readonly int _bulletLMFPlayer = 1 << _lPlayer | 1 << _lBlocker;
    public static readonly int _LMFloorBlocker = 1 << _lFloor | 1 << _lBlocker;
}
