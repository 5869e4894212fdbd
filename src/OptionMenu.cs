/*
 * Keeps music and sound-effect volumes in the player data as whole numbers from 0 to 100, while
 * the sliders work from 0 to 1. The sliders are filled from saved values on enable. Dragging
 * writes each change with a false final flag, and pressing confirm writes both values with true.
 * Defaults of 75 for music and 100 for effects are written when a player is created, and at Awake
 * or on data load while no player exists.
 */
using UnityEngine;

public class OptionMenu : MonoBehaviour 
{
	private const int INIT_VOL_SFX = 100;
	private const int INIT_VOL_MUSIC = 75;
	
	public Button _confirm;
	public OptionSlider _music;
	public OptionSlider _sfx;
	
	void Awake()
	{
		PlayerNameMenu.OnPlayerCreated += OnPlayerNameCreated;
		_confirm.OnButtonPress += OnBtnPress;
		_music.AddSliderListener(OnMusicVolChanged);
		_sfx.AddSliderListener(OnSFXVolChanged);

        if (!UserData.IsPlayerCreated)
        {
            OnPlayerNameCreated();
        }
        UserData.OnDataLoaded += OnDataLoaded;
	}

	void OnDestroy()
	{
		PlayerNameMenu.OnPlayerCreated -= OnPlayerNameCreated;
		_confirm.OnButtonPress -= OnBtnPress;
		_music.RemoveSliderListener(OnMusicVolChanged);
		_sfx.RemoveSliderListener(OnSFXVolChanged);
        UserData.OnDataLoaded -= OnDataLoaded;
	}

    void OnDataLoaded()
    {
        if (!UserData.IsPlayerCreated)
        {
            OnPlayerNameCreated();
        }
    }
	
	void OnEnable()
	{
		_music.SetSliderValue(UserData.GetPlayerDataInt(
			UserData.PlayerSelected, DataInt.Music) / 100f);
		_sfx.SetSliderValue(UserData.GetPlayerDataInt(
			UserData.PlayerSelected, DataInt.SFX) / 100f);
	}
	
	private void OnPlayerNameCreated()
	{
		UserData.SetPlayerDataInt(DataInt.Music, Mathf.FloorToInt(INIT_VOL_MUSIC), true);	
		UserData.SetPlayerDataInt(DataInt.SFX, Mathf.FloorToInt(INIT_VOL_SFX), true);
	}
	
	private void OnBtnPress(bool press)
	{
		if (press)
		{
			// Floors the scaled value, so a slider at 0.756 saves 75.
			UserData.SetPlayerDataInt(DataInt.Music, Mathf.FloorToInt(
				_music.SliderValue * 100), true);
			UserData.SetPlayerDataInt(DataInt.SFX, Mathf.FloorToInt(
				_sfx.SliderValue * 100), true);
		}
	}

	private void OnSFXVolChanged()
	{
		UserData.SetPlayerDataInt(DataInt.SFX, Mathf.FloorToInt(_sfx.SliderValue * 100), 
			false);
	}

	private void OnMusicVolChanged()
	{
		UserData.SetPlayerDataInt(DataInt.Music, Mathf.FloorToInt(_music.SliderValue * 100), 
			false);
	}
}
