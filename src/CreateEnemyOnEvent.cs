/*
 * Spawns a configured group of enemies at a host enemy when the host is disposed or damaged. Awake
 * expands _enemyList into a jagged array of enemy types, counts them, and subscribes to the host
 * event chosen by _event. Each trigger stores the spawn position, broadcasts the count with
 * ENEMIES_ADDED, and spawns either at once or after _spawnDelay. The delayed spawn uses a timer on
 * a shared holder object. OnDestroy removes the same subscriptions.
 */
using UnityEngine;
using CustomMidevik;

[RequireComponent(typeof(Abstract_Enemy))]
public class CreateEnemyOnEvent : MonoBehaviour
{
    public enum EventCreate
    {
        OnDispose, OnDamaged
    }

    /// <summary>
    /// Created lazily, once for every instance, and kept across scene loads by DontDestroyOnLoad.
    /// </summary>
    static GameObject _tdHolder;
    static GameObject TDHolder
    {
        get
        {
            if (_tdHolder == null)
            {
                _tdHolder = new GameObject("TD Holder");
                DontDestroyOnLoad(_tdHolder);
            }
            return _tdHolder;
        }
    }

    public MinMaxFloatValue _xVelocity;
    public MinMaxFloatValue _yVelocity;
    public EnemySpawner[] _enemyList;
    public EventCreate _event;
    public float _spawnDelay;

    int _totalEnemies;
    EnemyType[][] _enemiesToAdd;
    Abstract_Enemy _host;
    TimeDelayPlayer _tdSpawn;
    Vector3 _spawnPos;

    //**************************************************************************************

    void Awake()
    {
        _host = GetComponent<Abstract_Enemy>();
        if (_spawnDelay > 0f)
        {
            // A level fade cancels any pending delayed spawn.
            Messenger<Levels>.AddListener(Messages.LEVEL_FADE_START, OnLvlLoad);
            _tdSpawn = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Spawn, TDHolder);
        }
        switch (_event)
        {
            case EventCreate.OnDispose:
                _host.OnObjectDisposed += OnObjectDisposed;
                break;
            case EventCreate.OnDamaged:
                _host.OnObjectDamaged += OnObjectDamaged;
                break;
        }
        _enemiesToAdd = new EnemyType[_enemyList.Length][];
        for (int i = 0; i < _enemyList.Length; i++)
        {
            _enemiesToAdd[i] = new EnemyType[_enemyList[i].TotalEnemies];
            for (int j = 0; j < _enemiesToAdd[i].Length; j++)
            {
                // Totals TotalEnemies over every list entry; this is the number broadcast on each
                // trigger.
                _totalEnemies++;
                _enemiesToAdd[i][j] = _enemyList[i]._enemyType;
            }
        }
    }
    void OnDestroy()
    {
        if(_spawnDelay > 0f)
        {
            Destroy(_tdSpawn);
            Messenger<Levels>.RemoveListener(Messages.LEVEL_FADE_START, OnLvlLoad);
        }
        switch (_event)
        {
            case EventCreate.OnDispose:
                _host.OnObjectDisposed -= OnObjectDisposed;
                break;
            case EventCreate.OnDamaged:
                _host.OnObjectDamaged -= OnObjectDamaged;
                break;
        }
    }
    void OnLvlLoad(Levels level)
    {
        _tdSpawn.StopDelay();
    }
    void OnObjectDamaged(int dmg, Vector3 pos, PopTextType pType)
    {
        CreatedEnemies(pos);
    }
    void OnObjectDisposed()
    {
        CreatedEnemies(_host.ObjectCenter);
    }
    void CreatedEnemies(Vector3 pos)
    {
        _spawnPos = pos;
        Messenger<int>.Broadcast(Messages.ENEMIES_ADDED, _totalEnemies);
        if (_spawnDelay > 0f)
        {
            // If a delayed spawn is still pending, it fires now at the new position, because
            // _spawnPos was already overwritten; then the delay restarts.
            if (_tdSpawn.g_isRunning)
                Spawn();
            _tdSpawn.StartDelay(_spawnDelay);
        }
        else
            Spawn();
    }
    void Spawn()
    {
        for (int i = 0; i < _enemiesToAdd.Length; i++)
        {
            for (int j = 0; j < _enemiesToAdd[i].Length; j++)
            {
                Abstract_Enemy enemy = EnemyFactory.Instance.GetEnemy(_enemiesToAdd[i][j]);
                enemy.SetPos(_spawnPos);
                // Casting Random.value × 2 gives 0 or 1, subtracting 1 gives -1 or 0, and OR-ing
                // with 1 turns 0 into 1, so the direction ends up ±1.
                enemy.DirX = (int)(Random.value * 2f) - 1 | 1;
                // Reset comes before the force so the push acts on a freshly reset body.
                enemy.ResetHitable();
                enemy.SetForce(new Vector2(
                    _xVelocity.RandomValue * enemy.DirX,
                    _yVelocity.RandomValue));
            }
        }
    }
}
