/*
 * Plays a landing sound when its drop bounces with an upward speed above 1, louder for faster
 * bounces.
 */
using UnityEngine;
using CustomMidevik;

[RequireComponent( typeof( Drop ) ) ]
public class Drop_Audio : MonoBehaviour
{
	private const int MIN_VELOCITY = 1;
	public float _maxVelocity;
	public AudioClipMidevik[] _audio;

	private void Awake()
	{
		GetComponent<Drop>().OnDropBounce += OnBounce;
	}
	
	private void OnDestroy()
	{
		GetComponent<Drop>().OnDropBounce -= OnBounce;
	}

	private void OnBounce( Vector2 velocity )
	{
		if( velocity.y > MIN_VELOCITY )
		{
			if( _audio.Length > 0 )
			{
				int indx = Random.Range( 0, _audio.Length );
				// Volume scales with speed relative to _maxVelocity and is capped at 1. A clip
				// volume of 0.8 at speed 15 with a max of 10 gives 1.2, which is clamped to 1.
				float vol = _audio[indx]._volume * ( velocity.y / _maxVelocity );
				if( vol > 1 )
					vol = 1;

				SoundManager.PlaySound( _audio[indx]._clip, _audio[indx]._pitchOffset, _audio[indx]._initPitch, vol );
			}
			else
			{
				// With no clips set, a shared item-land sound plays with the unclamped speed
				// ratio.
				SoundFactory.PlayItemLand( velocity.y / _maxVelocity );
			}
		}
	}
}
