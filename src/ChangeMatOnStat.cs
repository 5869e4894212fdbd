/*
 * Switches between a normal object and a replacement object when the chosen stat changes through
 * StatBonus. It restores the normal object on level preload and, when _resetOnDeath is set, on
 * player death. _hasStat is static, so an instance created after the stat was gained starts with
 * the replacement shown.
 */
using UnityEngine;

public class ChangeMatOnStat : MonoBehaviour {
    private static bool _hasStat = false;
    public GameObject _normalObj;
    public GameObject _switchObj;
    public StatType _stat;
    public bool _resetOnDeath = true;
    private bool _hasNewMat;

    void Awake() {
        Messenger<Levels>.AddListener(Messages.LEVEL_PRELOAD, OnLoadLevel);
        StatBonus.AddStatChangeListener(_stat, OnGetStat);
        if(_resetOnDeath) {
            Messenger.AddListener(Messages.PLAYER_DEATH, ResetMat);
        }
        ActivateHeartOfDoom(_hasStat);
    }

    void OnDestroy() {
        Messenger<Levels>.RemoveListener(Messages.LEVEL_PRELOAD, OnLoadLevel);
        StatBonus.RemoveStatChangeListener(_stat, OnGetStat);
        if(_resetOnDeath) {
            Messenger.RemoveListener(Messages.PLAYER_DEATH, ResetMat);
        }
    }

    void OnGetStat(int value, int id) {
        // The per-instance flag ignores repeated stat events until ResetMat clears it.
        if(!_hasNewMat) {
            _hasStat = true;
            _hasNewMat = true;
            ActivateHeartOfDoom(true);
        }
    }

    void OnLoadLevel(Levels level) {
        ResetMat();
    }

    private void ResetMat() {
        _hasStat = false;
        _hasNewMat = false;
        ActivateHeartOfDoom(false);
    }

    private void ActivateHeartOfDoom(bool activate) {
        // Both objects are swapped only when _normalObj is assigned; _switchObj is then used
        // without its own check.
        if(_normalObj != null) {
            _normalObj.SetActive(!activate);
            _switchObj.SetActive(activate);
        }
    }
}
