/*
 * Places enemies just off screen before they enter. Warp settings are looked up by enemy type,
 * with a default for types not listed. Each warp picks a random side and a random horizontal and
 * vertical offset, and sets the enemy's X direction toward the camera.
 */
using UnityEngine;
using System;

public class EnemyWarpManager : MonoBehaviour {
	public EnemyWarpProperties _defaultWarp;
	public EnemyWarpProperties[] _warpProperties;
	
	private EnemyWarpProperties[] _properties;
	
	public void Init () {
		_properties = new EnemyWarpProperties[EnemyFactory.NUM_ENEMIES];
		for(int i = 0; i < _warpProperties.Length; i++) {
			for(int j = 0; j < _warpProperties[i]._types.Length; j++) {
				// A type listed in several property sets keeps the last one.
				_properties[(int)_warpProperties[i]._types[j]] = _warpProperties[i];
			}
		}
	}
	
	public void WarpEnemy(Abstract_Enemy e, EnemyType eType) {
		EnemyWarpProperties properties = _properties[(int)eType];
		if(properties == null) {
			properties = _defaultWarp;
		}
		properties.Warp(e);
	}
}

[Serializable]
public class EnemyWarpProperties {
	public EnemyType[] _types;
	public float _heightOffset;
	public float _startHeight = 12.5f;
	public float _warpDistance = 15f;
	public float _warpOffset = 10f;
	
	public void Warp(Abstract_Enemy e) {
		// Random.value × 2 truncates to 0, 1 or 2, giving −1, 0 or 1 after subtracting 1, and OR
		// with 1 maps these to −1, 1 or 1; for example, 0.3 gives 0 then −1, and 0.7 gives 1 then
		// 0 then 1.
		int dir = ((int)(UnityEngine.Random.value * 2) - 1) | 1;
		if(dir > 0) {
			// Direction +1 spawns left of the camera's MinX at _warpDistance ± _warpOffset, with
			// height _startHeight ± _heightOffset; for example, 15 + 10 can place it up to 25
			// units out.
			e.SetPos(new Vector2(GameCamera.Instance.MinX - (_warpDistance + UnityEngine.Random.Range(-_warpOffset, _warpOffset)), _startHeight + UnityEngine.Random.Range(-_heightOffset, _heightOffset)));
		} else {
			e.SetPos(new Vector2(GameCamera.Instance.MaxX + (_warpDistance + UnityEngine.Random.Range(-_warpOffset, _warpOffset)), _startHeight + UnityEngine.Random.Range(-_heightOffset, _heightOffset)));
		}
		// The sign matches the spawn side, so the enemy faces into view.
		e.DirX = dir;
	}
}
