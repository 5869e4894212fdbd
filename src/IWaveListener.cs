/*
 * Contract for objects told when a wave starts and when it completes.
 */
using UnityEngine;

public interface IWaveListener
{
    void WaveStarted();
    void WaveComplete();
}
