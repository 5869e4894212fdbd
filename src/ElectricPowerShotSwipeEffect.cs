/*
 * Spins two swipe transforms about the Z axis at random speeds from random starting angles. Each
 * enable rolls new angles and speeds.
 */
using UnityEngine;

public class ElectricPowerShotSwipeEffect : MonoBehaviour
{
    private static readonly Vector3 V_BACK = new Vector3( 0, 0, 1 );
    public Transform _swipe1;
    public Transform _swipe2;
    public float _speed;
    private float _speedFirst;
    private float _speedSecond;

    private void OnEnable()
    {
        GetComponent<Transform>().rotation = Quaternion.Euler( V_BACK * Random.Range( 0, 360 ) );
        // Random.Range(0, 2) gives 0 or 1, so the sign becomes -1 or +1.
        _speedFirst = ( Random.Range( 0, 2 ) * 2 - 1 ) * _speed;
        // The second speed stays within half of the first. With a first speed of 10, it lies
        // between 5 and 15.
        _speedSecond = _speedFirst + Random.Range( -1f, 1f ) * _speedFirst / 2;

        float r = Random.Range( 0, 360 );

        _swipe1.rotation = Quaternion.Euler( V_BACK * r );
        // The second swipe starts opposite the first.
        _swipe2.rotation = Quaternion.Euler( V_BACK * ( r + 180 ) );
    }

    private void Update()
    {
        Vector3 rot = V_BACK * GameDelta.g_playerDTime;
        _swipe1.Rotate( rot * _speedFirst );
        _swipe2.Rotate( rot * _speedSecond );
    }
}
