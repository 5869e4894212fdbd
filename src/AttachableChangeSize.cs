/*
 * When the attached spell lands, shrinks the target through its size changer by a fixed factor,
 * 0.8 by default.
 */
using UnityEngine;

[RequireComponent(typeof(AttachableSpell))]
public class AttachableChangeSize : MonoBehaviour 
{
    TransformSizeChanger _sizeChanger;
    public float _shrinkSize = 0.8f;

    void Awake()
    {
        GetComponent<AttachableSpell>().OnSpellAttached += OnAttached;
    }

    void OnDestroy()
    {
        GetComponent<AttachableSpell>().OnSpellAttached -= OnAttached;
    }

    void OnAttached(Hitable_Obj target, Spell spell, StatBonus bonus)
    {
        _sizeChanger = target.GetComponent<TransformSizeChanger>();
        // A target without a size changer is skipped and its size is left as it was.
        if (_sizeChanger != null)
        {
            _sizeChanger.ChangeSize(_shrinkSize);
        }
    }

    void KillSpell()
    {

    }
}
