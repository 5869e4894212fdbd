/*
 * Plays the assigned clip through SoundManager on every enable, once GameObjectFactory reports it
 * is initialized.
 */
using UnityEngine;

public class PlayAudioOnEnable : MonoBehaviour {

    public AudioClipMidevik _audio;

    void OnEnable()
    {
        if (GameObjectFactory.FactoryInitialized)
            SoundManager.PlaySound(_audio);
    
    }
}
