/*
 * Tints every border sprite by the player's health fraction, once Init has subscribed to health
 * changes.
 */
using UnityEngine;

public class UIHealthBarBorder : MonoBehaviour {

	public Color _startColor;
	public Color _targetColor;
	public UISprite[] _borders;

	PlayerBehaviour _player;

	bool _isInit;
	public void Init(PlayerBehaviour player)
	{
		// Later Init calls are ignored, so the handler is added only once.
		if(!_isInit)
		{
			_player = player;
			_isInit = true;
			_player.OnHealthChanged += OnHealthChanged;
		}
	}
	void OnDestroy()
	{
		if(_isInit)
			_player.OnHealthChanged -= OnHealthChanged;
	}
	void OnHealthChanged(int h, int m)
	{
		for(int i = 0; i < _borders.Length; i ++)
		{
			// The casts keep the fraction from truncating to 0, as integer division would.
			_borders[i].color = Colorx.Slerp(_targetColor, _startColor, ((float)h)/(float)m);
		}
	}
}
