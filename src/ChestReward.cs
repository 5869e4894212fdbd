/*
 * Spawns one reward drop each time a chest opens. DropChest stores the release pose and starts a
 * random delay, and the timer registered in Awake then runs Drop, which picks a tier and releases
 * a pooled instance. Only the latest drop is tracked: a reroll message replaces it, and the drop's
 * disposal event clears the tracking flag.
 */
using UnityEngine;
using CustomMidevik;

public class ChestReward : MonoBehaviour
{
    //Drop items invisibly on chest explosion.
    public Drop _drop;
    public Drop _uncommonDrop;
    public Drop _rareDrop;
    public Drop _healthDrop;
    public Drop _magicDrop;
    public MinMaxFloatValue _dropTime;
    public float _initChance = 0.2f;
    public float _rareDropIncrement = 0.02f;
    public float _rareDropMaxChance = 0.5f;
    public float _healthDropChance = 0.2f;
    private TimeDelayPlayer _tDelay;
    private float _rareDropChance;
    private Drop _lastDrop;
    private Vector3 _initPos;
    private Quaternion _initRot;
    private bool _hasDrop;

    #region MonoBehaviour Methods
    private void Awake()
    {
        _tDelay = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Drop, gameObject);
        Messenger.AddListener(Messages.REROLL, OnReroll);
	}

    private void OnDestroy()
    {
        Messenger.RemoveListener(Messages.REROLL, OnReroll);
    }
    #endregion

    #region Public Methods
    //Player has collected all targets and the chest has opened in front of the player
    public void DropChest(Vector3 initPos, Quaternion initRot)
    {
        _initPos = initPos;
        _initRot = initRot;
        _tDelay.StartDelay(_dropTime.RandomValue);
    }
    #endregion

    #region Private Methods
    private void OnReroll()
    {
        if (_hasDrop)
        {
            _lastDrop.Remove();
            Drop();
        }
    }

    public void RemovePreviousDrop()
    {
        if (_hasDrop)
        {
            _lastDrop.Remove();
            _hasDrop = false;
        }
    }

    private void OnDropDisposed(Drop drop)
    {
        _lastDrop.OnDropDisposed -= OnDropDisposed;
        _hasDrop = false;
    }

    private void Drop()
    {
        // An earlier drop that is still tracked is only unsubscribed here, not removed, so it
        // stays in the world while the new one becomes the tracked drop.
        if(_hasDrop)
        {
            _lastDrop.OnDropDisposed -= OnDropDisposed;
            _hasDrop = false;
        }
        // The rare chance grows with the waves since the first boss and is capped. With the
        // defaults, 10 waves give 0.2 + 0.02 × 10 = 0.4, and 20 waves give 0.6, which is clamped
        // to 0.5.
        _rareDropChance = _initChance + _rareDropIncrement * ChestRewardManager.WaveBonusCount;
        if(_rareDropChance > _rareDropMaxChance)
        {
            _rareDropChance = _rareDropMaxChance;
        }
        Drop dropIns;
        // Tiers are tested in order, each with a fresh random draw, so a later tier is reached
        // only when every earlier test fails. The magic test compares the stat with an integer
        // from 0 to 998, so a stat of 0 never passes.
        if (_magicDrop != null && UserData.TotalAttributes.GetStat(StatType.MagicChestChance).Value > UnityEngine.Random.Range(0, 999))
        {
            dropIns = GameObjectFactory.GetObjectInstance(_magicDrop.gameObject).GetComponent<Drop>();
        }
        else if (UnityEngine.Random.value < _healthDropChance)
        {
            dropIns = GameObjectFactory.GetObjectInstance(_healthDrop.gameObject).GetComponent<Drop>();
        }
        else if (UnityEngine.Random.value < _rareDropChance / 3)
        {
            dropIns = GameObjectFactory.GetObjectInstance(_rareDrop.gameObject).GetComponent<Drop>();
        }
        else if(UnityEngine.Random.value < _rareDropChance)
        {
            dropIns = GameObjectFactory.GetObjectInstance(_uncommonDrop.gameObject).GetComponent<Drop>();
        }
        else
        {
            dropIns = GameObjectFactory.GetObjectInstance(_drop.gameObject).GetComponent<Drop>();
        }
        _hasDrop = true;
        _lastDrop = dropIns;
        _lastDrop.transform.rotation = _initRot;
        // Release takes a Vector2, so the stored z is dropped and the drop applies its own depth.
        _lastDrop.Release(_initPos, Vector2.zero);
        _lastDrop.OnDropDisposed += OnDropDisposed;
    }
    #endregion
}
