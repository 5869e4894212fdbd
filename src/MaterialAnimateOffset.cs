/*
 * Scrolls the material's main texture offset each frame. On every enable the offset resets to zero
 * and a new speed is drawn from the min–max ranges.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class MaterialAnimateOffset : MonoBehaviour {
	private const int MAX_VAL_RESET = 5;

	public CustomMidevik.MinMaxFloatValue _speedX;
	public CustomMidevik.MinMaxFloatValue _speedY;

	private Vector2 _offsetSpeed;

	private Material _mat;
	
	private Vector2 _dir;

	private void Awake(){
		_mat = GetComponent<Renderer>().material;
	}

	private void OnEnable(){
		_mat.mainTextureOffset = new Vector2(0,0);

		_offsetSpeed = new Vector2(_speedX.RandomValue,_speedY.RandomValue);

		_dir.x = _offsetSpeed.x > 0 ? 1 : -1;
		_dir.y = _offsetSpeed.y > 0 ? 1 : -1;
	}

	private void Update(){
		Vector2 offset = _mat.mainTextureOffset + _offsetSpeed * GameDelta.g_playerDTime;
		
		float x = Mathf.Abs(offset.x);
		float y = Mathf.Abs(offset.y);
		
		// Magnitudes above 5 drop by 5, then the sign from _dir is reapplied, e.g. -5.02 becomes
		// -0.02.
		if(x > MAX_VAL_RESET){
			x -= MAX_VAL_RESET;
		}
		if(y > MAX_VAL_RESET){
			y -= MAX_VAL_RESET;
		}

		_mat.mainTextureOffset = new Vector2(x * _dir.x,y * _dir.y);
	}
}
