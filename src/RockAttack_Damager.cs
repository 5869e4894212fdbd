/*
 * Turns the damage sender on only while the rock is rising: off from Awake, on at the rising
 * event, and off again once the rise completes.
 */
using UnityEngine;

public class RockAttack_Damager : MonoBehaviour {

    public RockAttack           _rockAttack;
    public DamageSender         _dmgSender;

    private void Awake()
    {
        _rockAttack.RockRaiseCompleteEvent += OnRockRiseComplete;
        _rockAttack.RockRaiseEvent += OnRockRise;

        _dmgSender.enabled = false;
    }

    private void OnDestroy()
    {
        _rockAttack.RockRaiseCompleteEvent -= OnRockRiseComplete;
        _rockAttack.RockRaiseEvent -= OnRockRise;
    }

    private void OnRockRise()
    {
        _dmgSender.enabled = true;
    }

    private void OnRockRiseComplete()
    {
        _dmgSender.enabled = false;
    }
}
