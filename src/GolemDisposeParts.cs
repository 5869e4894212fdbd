/*
 * When the golem drops loot, spawns four pooled FreeFallDebris pieces (head, body and both hands)
 * at their marker transforms. Each piece gets the loot velocity and a scale based on the golem's
 * growth since spawn.
 */
using UnityEngine;

/// <summary>
/// Handles Dropping the various debri from the Golem
/// </summary>
public class GolemDisposeParts : MonoBehaviour
{
    public Hitable_Obj _obj;
    public FreeFallDebris _head, _body, _leftHand, _rightHand;
    public Transform _headPos, _bodyPos, _leftHandPos, _rightHandPos;
    public float _scale = 1f;

    private void Awake()
    {
        _obj.OnObjectDropLoot += DropLoot;
    }
    private void OnDestroy()
    {
        _obj.OnObjectDropLoot -= DropLoot;
    }
    void DropLoot(Vector2 velocity)
    {
        // Width 3 against an initial width of 2, with _scale 1, gives debris scale 1.5.
        float scale = _obj.ObjWidth / _obj.ObjWidthInit * _scale;
        GameObjectFactory.GetObjectInstance(_head.gameObject).GetComponent<FreeFallDebris>().Spawn(_headPos, velocity, scale);
        GameObjectFactory.GetObjectInstance(_body.gameObject).GetComponent<FreeFallDebris>().Spawn(_bodyPos, velocity, scale);
        GameObjectFactory.GetObjectInstance(_leftHand.gameObject).GetComponent<FreeFallDebris>().Spawn(_leftHandPos, velocity, scale);
        GameObjectFactory.GetObjectInstance(_rightHand.gameObject).GetComponent<FreeFallDebris>().Spawn(_rightHandPos, velocity, scale);
    }
}
