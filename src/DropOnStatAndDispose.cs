/*
 * On the watched object's loot drop, if the player's stat is high enough, hides the spawn target
 * and releases a Drop in its place; a reset of the object shows the target again.
 */
using UnityEngine;

public class DropOnStatAndDispose : MonoBehaviour
{
    public StatType _stat;
    public int _minValue;

    public Drop _drop;
    public Transform _targetSpawn;

    public Hitable_Obj _obj;

    private Drop _spawnedDrop;
    
    private void Awake()
    {
        _obj.OnObjectReset += OnObjReset;
        _obj.OnObjectDropLoot += OnObjectDropLoot;
    }

    private void OnDestroy()
    {
        _obj.OnObjectReset -= OnObjReset;
        _obj.OnObjectDropLoot -= OnObjectDropLoot;
    }

    private void OnObjReset()
    {
        _targetSpawn.gameObject.SetActive(true);
    }

    private void OnObjectDropLoot(Vector2 vel)
    {
        // Strict comparison: with _minValue 3 the stat must be at least 4.
        if (UserData.TotalAttributes.GetStat(_stat).Value > _minValue)
        {
            _targetSpawn.gameObject.SetActive(false);
            _spawnedDrop = GameObjectFactory.GetObjectInstance(_drop.gameObject).GetComponent<Drop>();
            _spawnedDrop.transform.rotation = _targetSpawn.rotation;
            // The death velocity is passed on with each axis scaled by a random factor.
            _spawnedDrop.Release(_targetSpawn.position, new Vector2(vel.x * Random.Range(0.66f, 1.25f), vel.y * Random.Range(0.45f, 0.15f)), false);
        }
    }
}
