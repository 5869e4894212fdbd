using UnityEngine;

/// <summary>
/// A clip with the volume and pitch it plays at; the pitch is _initPitch moved at random by up to
/// _pitchOffset either way.
/// </summary>
[System.Serializable]
public class AudioClipMidevik
{
	public AudioClip _clip;
	public float _volume = 1f;
	public float _pitchOffset;
	public float _initPitch = 1f;
}
