/*
 * Contract for objects that receive a Death notification with no arguments.
 */
using UnityEngine;

public interface IHitObjListener
{
    void Death();
}
