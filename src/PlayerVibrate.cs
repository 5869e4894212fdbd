/*
 * Holds only a player reference and has no behaviour of its own.
 */
using UnityEngine;

public class PlayerVibrate : MonoBehaviour
{
    public PlayerBehaviour _player;
}
