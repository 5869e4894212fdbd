/*
 * Holds no behaviour of its own; Unity adds a PlayerBehaviour beside it when it is attached.
 */
using UnityEngine;

[RequireComponent( typeof( PlayerBehaviour ) )]
public class AimLine : MonoBehaviour
{
}
