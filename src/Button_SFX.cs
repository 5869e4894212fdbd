/*
 * Plays the chosen common sound, by default the menu confirm sound, each time the sibling Button
 * reports a press going down; releases stay silent.
 */
using UnityEngine;

[RequireComponent(typeof(Button))]
public class Button_SFX : MonoBehaviour
{
    // Public variables
    public SoundCommon _sound = SoundCommon.MenuButtonConfirm;

    // Unity
    private void Awake()
    {
        GetComponent<Button>().OnButtonPress += OnBtnPress;
    }


    private void OnDestroy()
    {
        GetComponent<Button>().OnButtonPress -= OnBtnPress;
    }


    private void OnBtnPress(bool press)
    {
        if (press)
        {
            SoundFactory.PlayCommonSound(_sound);
        }
    }
}
