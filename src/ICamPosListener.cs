/*
 * Contract for objects given a camera position through ChangePos.
 */
using UnityEngine;

public interface ICamPosListener
{
    void ChangePos(Vector3 camPos);
}
