/*
 * Replays a scale tween from its start whenever the chosen user data integer changes; the new
 * value itself is ignored.
 */
using UnityEngine;

public class AnimOnDataOption : MonoBehaviour 
{
    public TweenScale _tween;
    public DataInt _option;

    void Awake()
    {
        UserData.AddDataIntListener(_option, OnAnim);
    }

    void OnDestroy()
    {
        UserData.RemoveDataIntListener(_option, OnAnim);
    }

    void OnAnim(int val)
    {
        _tween.ResetToBeginning();
        _tween.PlayForward();
    }
}
