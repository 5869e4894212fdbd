/*
 * From wave 3 on, each reset rolls whether the enemy is golden. A golden enemy swaps its material,
 * plays a VFX that follows it, and drops one random Drop the first time it drops loot, raising
 * OnGoldenEnemyKilled. The component's enabled flag follows the roll, so LateUpdate only moves the
 * VFX of a golden enemy. A golden enemy that has already appeared is killed when it changes
 * horizontal direction.
 */
using UnityEngine;

/// <summary>
/// Creates drops when an enemy is killed. Handles playing VFX
/// </summary>
public class GoldenEnemy : MonoBehaviour
{
    const int MINIMUM_WAVE_APPEARANCE = 3;
    readonly Vector3 OFFSET = new Vector3(0f, 0f, -1f);

    public static event System.Action OnGoldenEnemyKilled;

    /// <summary>
    /// Static, so it only holds the most recently released drop across all instances.
    /// </summary>
    static Drop _dropHolder;

    public Abstract_Enemy _enemy;
    public Renderer _renderer;
    public Material _matGolden;
    public Drop[] _drops;
    public VFX _vfxObject;
    public float _goldenChance = 0.005f;

    VFX _vfx;
    Transform _vfxTransform;
    Material _matInit;
    bool _canDrop;
	
    void Awake()
    {
        _matInit = _renderer.material;
        _enemy.OnObjectPreReset += OnObjectPreReset;
        _enemy.OnObjectDropLoot += OnObjectDropLoot;
        _enemy.OnObjectDisabled += OnObjDisabled;
        _enemy.OnObjectDirXChange += OnObjDirChange;

        enabled = false;
    }
    void OnDestroy()
    {
        _enemy.OnObjectPreReset -= OnObjectPreReset;
        _enemy.OnObjectDropLoot -= OnObjectDropLoot;
        _enemy.OnObjectDisabled -= OnObjDisabled;
        _enemy.OnObjectDirXChange -= OnObjDirChange;
    }
    void OnObjectPreReset()
    {
        // Below this wave nothing is rolled or reset, so the golden state, _canDrop and enabled
        // keep their values from the previous spawn.
        if (EnemyManager.WaveNum >= MINIMUM_WAVE_APPEARANCE)
        {
            _canDrop = true;
            // A base chance of 0.005 with a stat percent of 2 gives a 1% chance.
            bool enable = Random.value < _goldenChance * UserData.TotalAttributes.GetStat(StatType.GoldenEnemyChance).ValuePercent;
            if (enable)
            {
                _vfx = GameObjectFactory.GetObjectInstance(_vfxObject.gameObject).GetComponent<VFX>();
                _vfx.Play(_enemy.ObjectCenter, Quaternion.identity, _enemy.CurrentSize);
                _vfxTransform = _vfx.Transform_;
            }

            enabled = enable;

            // The material changes only when the state flips, and then HitableObjHitVFX is told
            // about the new material.
            if (enable != _enemy.IsGolden)
            {
                _enemy.IsGolden = enable;
                if (_enemy.IsGolden) _renderer.material = _matGolden;
                else _renderer.material = _matInit;

                _enemy.GetComponent<HitableObjHitVFX>().MaterialWasUpdated();
            }
        }
    }
    void LateUpdate()
    {
        // Keeps the VFX at the enemy center, moved ObjWidth units toward negative z.
        _vfxTransform.position = _enemy.ObjectCenter + _enemy.ObjWidth * OFFSET;
    }
    void OnObjDisabled(Hitable_Obj obj)
    {
        if (_enemy.IsGolden && _vfx != null)
        {
            _vfx.StopEmission();
            // Stops emission and disables LateUpdate; the VFX instance is not returned here.
            enabled = false;
        }
    }
    void OnObjDirChange(int dir)
    {
        // Kill enemies that the player can't see AND have already been in camera view
        if (_enemy.IsGolden && _enemy.HasAppearedOnce)
            _enemy.Kill(true);
    }
    void OnObjectDropLoot(Vector2 vel)
    {
        // _canDrop limits a golden enemy to one drop per reset.
        if (_enemy.IsGolden && _canDrop)
        {
            if (OnGoldenEnemyKilled != null)
                OnGoldenEnemyKilled();
            _canDrop = false;
            _dropHolder = GameObjectFactory.GetObjectInstance(_drops[Random.Range(0, _drops.Length)].gameObject).GetComponent<Drop>();
            _dropHolder.Release(_enemy.ObjectCenter, new Vector2(vel.x * Random.Range(0.66f, 1.25f),
                vel.y * Random.Range(0.45f, 0.15f)), false);
        }
    }
}
