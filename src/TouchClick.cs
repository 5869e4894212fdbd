/*
 * Turns presses on a GUI button collider into shooting and cursor aim for a PlayerController.
 * Awake disables the component, and setting PControler enables it, so Update only starts aiming
 * once a controller exists. Each frame, and on each press, a ray from the GUI camera through the
 * mouse position is cast. If it hits this object's collider, the hit point becomes a world cursor
 * position relative to the game camera's x.
 */
using UnityEngine;

[RequireComponent(typeof(Button))]
public class TouchClick : MonoBehaviour
{
    private PlayerController _pController;
    private Camera _controlCamera;
    private Collider _collider;

    private void Awake()
    {
        _collider = GetComponent<Collider>();
        enabled = false;
    }

    private void OnEnable()
    {
        GetComponent<Button>().OnButtonPress += OnButtonPress;
    }

    private void OnDisable()
    {
        if (_pController != null)
        {
            GetComponent<Button>().OnButtonPress -= OnButtonPress;
        }
    }

    private void Start()
    {
        _controlCamera = UICamera.FindCameraForLayer(LayerMask.NameToLayer("GUI")).GetComponent<Camera>();
    }

    private void Update()
    {
        UpdateMousePos();
    }

    private void OnButtonPress(bool press)
    {
        if (press)
        {
            // The aim is updated before shooting so that the press fires toward the touch point.
            UpdateMousePos();
            _pController.ShootPress(true);
        }
        else
        {
            _pController.ShootPress(false);
        }
    }

    private void UpdateMousePos()
    {
        Ray worldMouse = _controlCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit rH;
        // Aim changes only when the game is not paused and the ray hits within 100 units. A hit on
        // any other collider leaves the cursor unchanged.
        if (!GameDelta.g_isPaused && Physics.Raycast(worldMouse, out rH, 100.0f))
        {
            if (rH.collider.GetInstanceID() == _collider.GetInstanceID())
            {
                // The hit point is turned into GUI viewport coordinates and then into a game-world
                // position, and its x is shifted by the camera's PosX.
                _pController.CursorPos = GameCamera.Instance.GetViewToWorldPos(_controlCamera.WorldToViewportPoint(rH.point)) - new Vector2(GameCamera.Instance.PosX, 0);
            }
        }

    }

    public PlayerController PControler
    {
        set
        {
            _pController = value;
            enabled = true;
        }
    }
}
