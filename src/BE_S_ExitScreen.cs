/*
 * Adds one to the exit count each time the sibling BE_ChangeDirOffScreen raises ScreenExit.
 * RequireComponent keeps that sibling present.
 */
using UnityEngine;

[RequireComponent(typeof(BE_ChangeDirOffScreen))]
public class BE_S_ExitScreen : HitableBehaviour_Exit
{
    BE_ChangeDirOffScreen _movement;


	protected override void Init(HitableBehaviourRoot hb)
	{
		base.Init(hb);

        _movement = GetComponent<BE_ChangeDirOffScreen>();
        _movement.ScreenExit += OnScreenExit;
	}

	protected override void BehaviourDestroy(HitableBehaviourRoot hb)
	{
		base.BehaviourDestroy(hb);

        // The sibling may already be gone when this is destroyed.
        if (_movement != null)
            _movement.ScreenExit -= OnScreenExit;
	}

    void OnScreenExit()
    {
        IncreaseCount();
    }
}
