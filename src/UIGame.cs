/*
 * A MonoBehaviour with a private UIButton field; Awake and OnPausePress have empty bodies.
 */
using UnityEngine;

public class UIGame : MonoBehaviour {
	private UIButton _buttonTest;

	void Awake () {

	}

	void OnPausePress () {

	}
}
