using UnityEngine;

/// <summary>
/// Kills the enemy below a certain position in the world
/// </summary>
public class EnemyKillPointTooLow : MonoBehaviour
{
    //CONST
    const float KILL_POINT_TOO_LOW = -10f;

    Abstract_Enemy _enemy;

    #region UNITY_EVENTS
    void Awake()
    {
        // Stays off until Init supplies the enemy, because Update would otherwise read a null
        // _enemy.
        enabled = false;
    }
    #endregion

    #region METHODS
    public void Init(Abstract_Enemy enemy)
    {
        _enemy = enemy;
        enabled = true;
    }
    #endregion

    #region UPDATE
    void Update()
    {
        if (_enemy.GetPos().y < KILL_POINT_TOO_LOW)
            _enemy.Kill(true);
    }
    #endregion
}
