/*
 * Wraps a scroll bar whose value is mirrored into a progress bar, and shows a separate sprite only
 * while the value is 0 or below. Other scripts set and read the value and subscribe to changes
 * through this class.
 */
using UnityEngine;

public class OptionSlider : MonoBehaviour 
{
	public UIScrollBar _scrollBar;
	public UIProgressBar _progressBar;
    public UISprite valueAtZeroSprite;

    private bool _isInit;
    private bool _spriteAtZero = true;
	
	void Awake()
	{
		_scrollBar.OnValueChanged += OnBarValueChanged;
        // Once this is set, SetSliderValue leaves the progress bar to OnBarValueChanged instead of
        // copying the value directly.
        _isInit = true;
	}
	
	void OnDestroy()
	{
		_scrollBar.OnValueChanged -= OnBarValueChanged;
	}
	
	private void OnBarValueChanged()
	{
		_progressBar.value = _scrollBar.value;

        if (_scrollBar.value <= 0)
        {
            _spriteAtZero = true;
            valueAtZeroSprite.enabled = true;
        }
        else if (_spriteAtZero)
        {
            _spriteAtZero = false;
            valueAtZeroSprite.enabled = false;
        }
	}
	
	public void SetSliderValue(float value)
	{
		_scrollBar.value = value;
        if (!_isInit)
        {
            _progressBar.value = value;
        }

        if (value <= 0)
        {
            _spriteAtZero = true;
            valueAtZeroSprite.enabled = true;
        }
        else if (_spriteAtZero)
        {
            _spriteAtZero = false;
            valueAtZeroSprite.enabled = false;
        }
	}
	
	public void AddSliderListener(System.Action listener)
	{
		_scrollBar.OnValueChanged += listener;
	}
	
	public void RemoveSliderListener(System.Action listener)
	{
		_scrollBar.OnValueChanged -= listener;
	}
	
	public float SliderValue
	{
		get { return _scrollBar.value; }
	}
}
