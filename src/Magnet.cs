/*
 * Acts as an attachable pickup magnet. Once attached, it scales its trigger up, follows the
 * target's container, and pulls matching drops that enter its trigger. Captured drops are kept in
 * a list and nudged toward the magnet every LateUpdate. Drops leave the list through
 * RemovePullDrop, and the whole list is released when the magnet is disabled.
 */
using UnityEngine;

[RequireComponent(typeof(AttachableSpell))]
public class Magnet : MonoBehaviour
{
    public float _startSize = 15;
    public PickUpType _pickupType = PickUpType.Coin;
    public int _attractSpeed = 10;
    private Vector3 _initScale;
    private Transform _follow;
    private Rigidbody2D _rigidbody;
    /// <summary>
    /// Drops currently being pulled by this magnet; each one is told about it through SetPuller.
    /// </summary>
    private BetterList<Drop> _coinList = new BetterList<Drop>();

    void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _initScale = transform.localScale;
        GetComponent<AttachableSpell>().OnSpellAttached += OnAttached;
    }

    void OnDisable()
    {
        _coinList.Release();
    }

    void OnDestroy()
    {
        GetComponent<AttachableSpell>().OnSpellAttached -= OnAttached;
    }

    void OnAttached(Hitable_Obj target, Spell spell, StatBonus bonus)
    {
        _follow = target.TransformContainer;
        // Scales from the size captured in Awake, not the current one, so repeated attaches do not
        // compound: an initial scale of 1 becomes 15 each time.
        transform.localScale = _initScale * _startSize;
    }

    void LateUpdate()
    {
        // Moved in LateUpdate so the magnet uses the followed object's position after it has moved
        // this frame.
        _rigidbody.MovePosition(_follow.position);

        for (int i = 0; i < _coinList.size; i++)
        {
            // Adds a fixed-length push toward the magnet each frame. With a speed of 10 and dt
            // 0.02, each drop gains 0.2 units/s of velocity in the magnet's direction.
            _coinList[i].Velocity += ((_rigidbody.position - (Vector2)_coinList[i].transform.position).normalized *
                _attractSpeed) * GameDelta.g_playerDTime;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        var drop = other.gameObject.GetComponent<Drop>();

        // Takes only the configured pickup type, and skips drops another puller already holds.
        if (drop._pickUpType == _pickupType && !drop.IsPulled)
        {
            drop.SetPuller(this);
            _coinList.Add(drop);
        }
    }

    public void RemovePullDrop(Drop d)
    {
        _coinList.Remove(d);
    }
}
