/*
 * Turns a horizontal slider into an aiming cursor for a PlayerController. Init records a point
 * above the player, subscribes to slider drag and shoot-button events, and moves the slider to its
 * right end. While a drag is held the component is enabled and recomputes the cursor each frame
 * from the slider value, clamped to the camera borders. The shoot button passes its presses on to
 * the player.
 */
using UnityEngine;

[RequireComponent(typeof(Button))]
public class ShootSlider : MonoBehaviour {
    public event System.Action<PlayerController> PlayerInit;
    public event System.Action<bool> SliderEnabled;

    const float OFFSET_BORDER_LIMIT = 0.5f;
    public UISlider _slider;
    public Button _shootButton;
    public float _heightAdjust;
    PlayerController _playerController;
    Vector2 _initPos;

    void Awake() {
        UserData.AddDataIntListener(DataInt.ControlShootRelative, OnShootControlUpdate);
        // Stays disabled until a drag starts, so Update does no work before then.
        enabled = false;
    }

    void OnDestroy() {
        UserData.RemoveDataIntListener(DataInt.ControlShootRelative, OnShootControlUpdate);
        // The handlers are only added by Init, which also sets the controller.
        if (_playerController != null) {
            _slider.OnDragStart -= OnButtonPress;
            _shootButton.OnButtonPress -= OnShootBtnPress;
        }
    }

    void Update() {
        UpdatePos();
    }

    public void Init(PlayerController pc) {
        _playerController = pc;
        if (PlayerInit != null)
            PlayerInit(_playerController);
        _initPos = _playerController.Position + Vector3.up * _heightAdjust;
        OnShootControlUpdate(UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.ControlShootRelative));
        _slider.OnDragStart += OnButtonPress;
        _shootButton.OnButtonPress += OnShootBtnPress;
        UpdateSlider(1.0f);
    }

    void OnShootControlUpdate(int val) {
    }

    void OnButtonPress(bool press) {
        if (press) {
            UpdatePos();
        }
        enabled = press;
        if (SliderEnabled != null)
            SliderEnabled(press);
    }

    void OnShootBtnPress(bool press) {
        if (press) {
            _playerController.ShootPress(true);
        } else {
            _playerController.ShootPress(false);
        }
    }

    void UpdatePos() {
        float value = _slider.value - 0.5f;
        
        //get point distance
        Vector2 borderMax = GameCamera.Instance.BorderMax;
        // A slider value of 0.5 aims straight up. At 0.75 the centred value is 0.25, which gives x
        // equal to borderMax.x and y equal to borderMax.y. At 1.0, x would be twice borderMax.x
        // and is clamped, and y is 0.
        Vector2 offsetDir = new Vector2(value * 2.0f * borderMax.x, (1.0f-Mathf.Abs(value/OFFSET_BORDER_LIMIT)) * borderMax.y) * 2;
        Vector2 borderMin = GameCamera.Instance.BorderMin;
        if (offsetDir.x > borderMax.x) offsetDir.x = borderMax.x;
        else if (offsetDir.x < borderMin.x) offsetDir.x = borderMin.x;
        if (offsetDir.y > borderMax.y) offsetDir.y = borderMax.y;
        else if (offsetDir.y < borderMin.y) offsetDir.y = borderMin.y;
        // Pushes the cursor a further half unit along the offset direction.
        _playerController.CursorPos = _initPos + offsetDir + offsetDir.normalized * 0.5f;
    }

    public void UpdateSlider(float pos) {
        _slider.value = pos;
        UpdatePos();
    }

    public float SliderValue {
        get { return _slider.value; }
    }
}
