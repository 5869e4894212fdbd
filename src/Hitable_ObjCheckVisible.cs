/*
 * Detects the first time a Hitable_Obj comes within the camera's horizontal range and then stops
 * checking. Update polls each frame until that happens, disables itself and raises
 * OnFirstBecameVisible once; a reset of the object clears the flag and re-enables polling.
 */
using UnityEngine;

[RequireComponent(typeof(Hitable_Obj))]
public class Hitable_ObjCheckVisible : MonoBehaviour
{
    private bool _hasAppearedOnce;
    public event System.Action OnFirstBecameVisible;
    
    private Hitable_Obj _obj;
    private float _halfWidth;

    private void Awake()
    {
        _obj = GetComponent<Hitable_Obj>();
        _obj.OnObjectReset += OnObjReset;
    }

    private void Start()
    {
        _halfWidth = _obj.ObjWidth * 0.5f;
    }

    private void OnDestroy()
    {
        _obj.OnObjectReset -= OnObjReset;
    }

    private void OnObjReset()
    {
        // Recomputed on each reset because the size roll can change the width.
        _halfWidth = _obj.ObjWidth * 0.5f;
        _hasAppearedOnce = false;
        this.enabled = true;
    }

    private void Update()
    {
        if (!_hasAppearedOnce){
            if (CheckVisible())
            {
                _hasAppearedOnce = true;
                this.enabled = false;
                if (OnFirstBecameVisible != null)
                {
                    OnFirstBecameVisible();
                }
            }
        }
        else
        {
            this.enabled = false;
        }
    }

    private bool CheckVisible()
    {
        float x =_obj.RigidBody.position.x;
        // Only x is checked, with strict bounds: camera MinX -10 and half width 1 need x above
        // -11.
        if (x > GameCamera.Instance.MinX-_halfWidth && x < GameCamera.Instance.MaxX+_halfWidth)
        {
            return true;
        }
        return false;
    }

    public bool HasAppearedOnce
    {
        get
        {
            return _hasAppearedOnce;
        }
    }

    public bool IsVisible
    {
        get
        {
            return _hasAppearedOnce && CheckVisible();
        }
    }
}
