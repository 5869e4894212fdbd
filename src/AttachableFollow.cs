/*
 * Once the spell attaches, keeps this object's rigidbody on the target's position every frame. The
 * component stays disabled until then, so LateUpdate never runs before a target is stored.
 */
using UnityEngine;

[RequireComponent(typeof(AttachableSpell))]
public class AttachableFollow : MonoBehaviour 
{
	Transform _obj;
	Rigidbody2D _rb;
	
	void Awake () 
	{
		_rb = GetComponent<Rigidbody2D>();
		GetComponent<AttachableSpell>().OnSpellAttached += OnAttached;
		enabled = false;
	}

	void OnDestroy()
	{
		GetComponent<AttachableSpell>().OnSpellAttached -= OnAttached;
	}

	void OnAttached(Hitable_Obj target, Spell spell, StatBonus bonus)
	{
		_obj = target.transform;
		enabled = true;
	}
	
	void LateUpdate () 
	{
		_rb.position = _obj.position;
	}
}
