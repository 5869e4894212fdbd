/*
 * On each left click, takes a rock attack instance from the object factory and spawns it at a
 * random x between the camera's horizontal bounds.
 */
using UnityEngine;

public class TestRockAttack : MonoBehaviour
{
    public RockAttack _rockAttack;


    // Update is called once per frame
    
    void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            RockAttack rock = GameObjectFactory.GetObjectInstance(_rockAttack.gameObject).GetComponent<RockAttack>();

            rock.Spawn(Random.Range(GameCamera.Instance.MinX, GameCamera.Instance.MaxX));
        }
	}
}
