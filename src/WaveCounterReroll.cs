/*
 * Shows the reroll holder only while the Reroll stat is above zero, reading the current value on
 * enable and tracking changes while enabled. Pressing the button broadcasts REROLL and hides the
 * holder until the next stat change or enable.
 */
using UnityEngine;

public class WaveCounterReroll : MonoBehaviour
{
    public GameObject _holder;
    public Button _btn;

    void Awake()
    {
        _btn.OnButtonPress += OnBtnPress;
    }

    void OnDestroy()
    {
        _btn.OnButtonPress -= OnBtnPress;
    }

    void OnEnable()
    {
        StatBonus.AddStatChangeListener(StatType.Reroll, OnRerollStatChange);
        // The current value is applied at once; -1 fills the id parameter, which the handler does
        // not read.
        OnRerollStatChange(UserData.TotalAttributes.GetStat(StatType.Reroll).Value, -1);
    }

    void OnDisable()
    {
        StatBonus.RemoveStatChangeListener(StatType.Reroll, OnRerollStatChange);
    }

    void OnBtnPress(bool press)
    {
        if (press)
        {
            Messenger.Broadcast(Messages.REROLL);
            _holder.SetActive(false);
        }
    }

    void OnRerollStatChange(int value, int id)
    {
        _holder.SetActive(value > 0);
    }
}
