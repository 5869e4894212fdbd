/*
 * Plays a random clip from the matching array when the sibling rock starts its underground phase,
 * begins rising and begins sinking; the rise-complete event plays no sound.
 */
using UnityEngine;

[RequireComponent(typeof(RockAttack))]
public class RockAttackSFX : MonoBehaviour {

    public AudioClipMidevik[]     _audioRising;
    public AudioClipMidevik[]     _audioRiseStart;
    public AudioClipMidevik[]     _audioSink;

    private void Awake()
    {
        RockAttack r = GetComponent<RockAttack>();

        r.RockRaiseStartEvent += OnRiseStart;
        r.RockRaiseEvent += OnRising;
        r.RockLowerEvent += OnLower;
    }

    private void OnDestroy()
    {
        RockAttack r = GetComponent<RockAttack>();

        // The RockAttack may already be gone while this component is destroyed; in that case
        // unsubscribing is skipped.
        if(r != null)
        {
            r.RockRaiseStartEvent -= OnRiseStart;
            r.RockRaiseEvent -= OnRising;
            r.RockLowerEvent -= OnLower;
        }
    }

    private void OnRiseStart()
    {
        SoundManager.PlaySound(_audioRiseStart[Random.Range(0, _audioRiseStart.Length)]);
    }

    private void OnRising()
    {
        SoundManager.PlaySound(_audioRising[Random.Range(0, _audioRising.Length)]);
    }

    private void OnLower()
    {
        SoundManager.PlaySound(_audioSink[Random.Range(0, _audioSink.Length)]);
    }
}
