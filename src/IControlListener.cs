/*
 * Contract for input receivers: press and release of shoot, spell, left, right and pause, plus a
 * direction value.
 */
using UnityEngine;

public interface IControlListener
{
    void ShootPress(bool press);
    void SpellPress(bool press);

    void LeftPress(bool press);
    void RightPress(bool press);

    void PausePress(bool press);

    void DirPress(int dir);
}
