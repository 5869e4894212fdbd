/*
 * Plays random bullet sounds through one scene-wide instance: Awake stores the most recently
 * awakened component in a static field, and Spawn and Hit each pick one random clip per array.
 */
using UnityEngine;

public class BulletCommonSound : MonoBehaviour {
    public AudioClipMidevik[] _audioHit, _audioSpawn, _audioSpawn2;

    static BulletCommonSound _instance;
    public static BulletCommonSound Instance { get { return _instance; } }

    void Awake() {
        _instance = this;
    }

    public void Spawn() {
        // Integer Range excludes its upper bound, so each array must hold at least one clip; an
        // empty array still yields index 0.
        SoundManager.PlaySound(_audioSpawn[UnityEngine.Random.Range(0, _audioSpawn.Length)]);
        SoundManager.PlaySound(_audioSpawn2[UnityEngine.Random.Range(0, _audioSpawn2.Length)]);
    }

    public void Hit() {
        SoundManager.PlaySound(_audioHit[UnityEngine.Random.Range(0, _audioHit.Length)]);
    }
}
