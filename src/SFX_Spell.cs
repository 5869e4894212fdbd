/*
 * Plays the spawn sound each time the sibling spell is spawned.
 */
using UnityEngine;

[RequireComponent(typeof(Spell))]
public class SFX_Spell : MonoBehaviour 
{
	public AudioClipMidevik _spawn;

	void Awake()
	{
		GetComponent<Spell> ().OnSpellSpawned += OnSpellSpawn;
	}

	void OnDestroy()
	{
		GetComponent<Spell> ().OnSpellSpawned -= OnSpellSpawn;
	}

	void OnSpellSpawn(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes)
	{
		SoundManager.PlaySound (_spawn);
	}
}
