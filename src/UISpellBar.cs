/*
 * Relays a player spell through OnInit, and a teardown request through OnDestroyed, to components
 * on this object.
 */
using UnityEngine;

public class UISpellBar : MonoBehaviour {
	public event System.Action<PlayerSpell> OnInit;
	public event System.Action OnDestroyed;
	
	public void Init (PlayerSpell playerSpell) {
		if (OnInit != null)
			OnInit(playerSpell);
	}
	
	public void Destroy () {
		if (OnDestroyed != null)
			OnDestroyed();
	}
}
