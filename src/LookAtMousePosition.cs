/*
 * On each LateUpdate, rotates this transform so its forward axis points from its own position
 * toward the player controller's cursor; Awake caches the controller from _player.
 */
using UnityEngine;

public class LookAtMousePosition : MonoBehaviour {
    public PlayerBehaviour _player;
    private Transform _transform;
    private PlayerController _controller;

    private void Awake() {
        _transform = GetComponent<Transform>();

        _controller = _player.playerController;
    }

    private void LateUpdate() {
        _transform.rotation = Quaternion.LookRotation(_controller.CursorPos - (Vector2)_transform.position);
    }
}
