/*
 * Empty MonoBehaviour with no members, so it has no behavior of its own.
 */
using UnityEngine;

public class ColliderOnDispose : MonoBehaviour{ }
