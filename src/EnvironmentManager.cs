/*
 * Recycles a row of environment tiles along X so the camera keeps one on either side. Start lays
 * the tiles out around position 0. Events enable Update only while a camera exists and the player
 * view is unlocked. Update moves the far tile to the other end once the camera passes half a tile
 * beyond the current center.
 */
using UnityEngine;

public class EnvironmentManager : MonoBehaviour {
	public float _length = 30f;
	public Transform[] _environments;

	Transform _target;
	int _currentPos;
	Transform[] _orderedEnvironments;
	float _currentOffset;
	bool _hasCamera;

	void Awake() {
		_orderedEnvironments = new Transform[_environments.Length];
		GameCamera.OnCameraInstanceStart += OnCameraSet;
		PlayerView.PlayerViewLocked += OnPlayerViewLock;
		enabled = false;
	}

	void OnDestroy() {
		GameCamera.OnCameraInstanceStart -= OnCameraSet;
		PlayerView.PlayerViewLocked -= OnPlayerViewLock;
	}

	void Start() {
		// With three tiles and _length 30, middle is 1, so the tiles are placed at −30, 0 and 30.
		int middle = Mathf.FloorToInt(_environments.Length / 2f);
		for (int i = 0; i < _environments.Length; i++) {
			_orderedEnvironments[i] = _environments[i];
			_environments[i].position = new Vector3(_length * (_currentPos + i - middle), 0f, 0f);
		}
		UpdateOffset();
	}

	void OnCameraSet(GameCamera cam) {
		_target = cam.transform;
		_hasCamera = true;
	}

	void OnPlayerViewLock(bool locked) {
		if (!locked && _hasCamera) {
			enabled = true;
		} else {
			enabled = false;
		}
	}

	void Update() {
		float xPos = _target.position.x;
		float xAdjusted = _length / 2f;
		if (xPos < _currentOffset - xAdjusted) {
			_currentPos--;
			Transform last = _orderedEnvironments[_orderedEnvironments.Length - 1];
			for (int i = _environments.Length - 1; i > 0; i--) {
				_orderedEnvironments[i] = _orderedEnvironments[i - 1];
			}

			_orderedEnvironments[0] = last;
			_orderedEnvironments[0].position = new Vector3(_length * (_currentPos - 1), 0f, 0f);
			UpdateOffset();
		} else if (xPos > _currentOffset + xAdjusted) {
			_currentPos++;
			Transform first = _orderedEnvironments[0];
			for (int i = 0; i < _orderedEnvironments.Length - 1; i++) {
				_orderedEnvironments[i] = _orderedEnvironments[i + 1];
			}

			_orderedEnvironments[_orderedEnvironments.Length - 1] = first;
			_orderedEnvironments[_orderedEnvironments.Length - 1].position = new Vector3(_length * (_currentPos + 1), 0f, 0f);
			UpdateOffset();
		}
	}

	void UpdateOffset() {
		_currentOffset = _currentPos * _length;
	}
}
