/*
 * Turns the enemy around horizontally when it moves past exit bounds taken from the camera's
 * edges. The check runs in every LateUpdate. If _waitForDir is set, a crossing only marks a
 * pending turn. The turn happens when the enemy's vertical direction next changes to that value.
 * The bounds are recomputed on enable and, if _updateWithSizeChange is set, whenever the enemy's
 * size changes. ScreenExit is raised at each detected crossing.
 */
using UnityEngine;
using CustomMidevik;

public class BE_ChangeDirOffScreen : HitableBehaviour
{
    /// <summary>
    /// Values equal the DirY numbers compared in OnObjectDirYChange: Up matches 1 and Down matches
    /// -1.
    /// </summary>
    public enum DirChangeWait
    {
        None	= 0,
        Up		= +1,
        Down	= -1
    }

	public DirChangeWait _waitForDir;
    public bool _offsetWidth                = true;
    public bool _updateWithSizeChange;
    /// <summary>
    /// True while a turn is pending. It suspends the off-screen check until the vertical direction
    /// condition is met.
    /// </summary>
    bool _changeDirBounce;
    Abstract_Enemy _enemy;
    public event System.Action ScreenExit;

	/// <summary>
	/// Cached exit bounds, set in OnObjSizeChange and read every frame by CheckOffScreen.
	/// </summary>
	float _exitMax;
	float _exitMin;

    protected override void Init (HitableBehaviourRoot holder)
	{
        _enemy                              = holder.Enemy;
        if (_updateWithSizeChange)
        {
            _enemy.OnSizeChange             += OnObjSizeChange;
        }
        
        if (_waitForDir != DirChangeWait.None)
        {
            _enemy.OnObjectDirYChange       += OnObjectDirYChange;
            _changeDirBounce                = false;
        }
	}

	protected override void BehaviourDestroy (HitableBehaviourRoot holder)
	{
        if (_updateWithSizeChange)
        {
            _enemy.OnSizeChange             -= OnObjSizeChange;
        }
        
        if (_waitForDir != DirChangeWait.None)
        {
            _enemy.OnObjectDirYChange       -= OnObjectDirYChange;
        }
	}

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            if (_waitForDir != DirChangeWait.None)
            {
                _changeDirBounce            = false;
            }
            // Calling the size handler directly computes fresh bounds for the current camera and
            // size.
            OnObjSizeChange();
        }
    }
	
    void OnObjSizeChange()
    {
        if (IsEnabled)
        {
            float x     = _enemy.TransformContainer.position.x;
            int dirX    = _enemy.DirX;
            float width = _enemy.ObjWidth / 2;

            _exitMax    = GameCamera.Instance.MaxX;
            _exitMin    = GameCamera.Instance.MinX;
            // For example, with camera MinX -10, MaxX 10 and width 4 (half 2), golden objects turn
            // outside -12 to 12. Others turn inside -8 to 8, while still fully visible.
            if (_offsetWidth)
            {
                //If golden get the objects full width so that they don't stay on screen
                if (_enemy.IsGolden)
                {
                    _exitMax += width;
                    _exitMin -= width;
                }
                else
                {
                    _exitMax -= width;
                    _exitMin += width;
                }
            }

            // This immediate test uses the raw camera edges plus half the width, not the cached
            // bounds. An object already beyond them and moving outward is turned at once.
            if (dirX > 0 && x > GameCamera.Instance.MaxX + width || dirX < 0 && x < GameCamera.Instance.MinX - width)
                ChangeDir(-dirX);
        }
    }

	void CheckOffScreen()
	{
        // While a turn is pending, crossings are not rechecked, so ScreenExit is not raised again
        // until the turn is done.
        if (!_changeDirBounce)
        {
            float x     = _enemy.TransformContainer.position.x;
            int dirX    = _enemy.DirX;

		    if (dirX > 0 && x > _exitMax || dirX < 0 && x < _exitMin)
		    {
                ChangeDir(-dirX);

			    if (ScreenExit != null)
				    ScreenExit();
		    }
        }
	}

    void OnObjectDirYChange(int dirY)
    {
        // The pending turn negates whatever DirX is at that moment rather than a stored direction.
        if (_changeDirBounce && dirY == (int)_waitForDir)
        {
            _enemy.DirX                 = -_enemy.DirX;
            _changeDirBounce            = false;
        }
    }

    void ChangeDir(int dir)
    {
        // In None mode the direction changes immediately; otherwise the turn waits for the
        // vertical direction event.
        if (_waitForDir == DirChangeWait.None)
        {
            _enemy.DirX                 = dir;
        }
		else
        {
            _changeDirBounce            = true;
        }
    }

	void LateUpdate()
	{
        CheckOffScreen();
    }

}
