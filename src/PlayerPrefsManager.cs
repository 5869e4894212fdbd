/*
 * Static wrappers around PlayerPrefs for sound volumes and key bindings. Volumes are stored
 * inverted, and bindings are stored as key code integers under the public control keys.
 */
using UnityEngine;

public class PlayerPrefsManager
{
    const string OPTIONS_SOUND_FX = "OVFX";
    const string OPTIONS_SOUND_MUSIC = "OVMusic";

    public const string CONTROLS_LEFT = "CLeft";
    public const string CONTROLS_RIGHT = "CRight";
    public const string CONTROLS_PAUSE = "CPause";
    public const string CONTROLS_RELOAD = "CReload";
    public const string CONTROLS_SWAP = "CSwap";
    public const string CONTROLS_ITEM = "CItem";
    public const string CONTROLS_SPELL = "CSpell";

    public static void SetOptionsSoundFX (float volume)
    {
        // The volume is stored as one minus volume, so the missing-key default of 0 reads back as
        // full volume 1. For example, a volume of 0.3 is saved as 0.7.
        float val = 1f - volume;
        PlayerPrefs.SetFloat(OPTIONS_SOUND_FX, val);
    }

    public static float GetOptionsSoundFX()
    {
        float val = PlayerPrefs.GetFloat(OPTIONS_SOUND_FX, 0);
        return 1f - val;
    }

    public static void SetOptionsSoundMusic(float volume)
    {
        float val = 1f - volume;
        PlayerPrefs.SetFloat(OPTIONS_SOUND_MUSIC, val);
    }

    public static float GetOptionsSoundMusic()
    {
        float val = PlayerPrefs.GetFloat(OPTIONS_SOUND_MUSIC, 0);
        return 1f - val;
    }

    public static int GetControls(string controlName)
    {
        // Returns -1 when the control has no saved binding.
        return PlayerPrefs.GetInt(controlName, -1);
    }

    public static void SetControls(string controlName, KeyCode key)
    {
        PlayerPrefs.SetInt(controlName, (int)key);
    }
}
