/*
 * Takes a player name from a text field, submitted either from the field itself or from the submit
 * button. A non-empty trimmed name closes the name menu and, if no player exists yet, asks for
 * confirmation. Confirming stores the name and raises OnPlayerCreated; cancelling reopens the name
 * menu.
 */
using UnityEngine;
using System;

public class PlayerNameMenu : MonoBehaviour
{
    public static event Action OnPlayerCreated;

    public UIInput _input;
    public Button _submitBtn;

    private EventDelegate _delegate;

    void Awake()
    {
        // Binds to OnSubmit by its name as a string, so renaming that method breaks submission
        // from the field.
        _delegate = new EventDelegate(this, "OnSubmit");
        _input.onSubmit.Add(_delegate);
        _submitBtn.OnButtonClick += OnSubmit;
    }

    void OnDestroy()
    {
        _input.onSubmit.Remove(_delegate);
        _submitBtn.OnButtonClick -= OnSubmit;
    }

    private void OnBtnPress(bool press)
    {
        if (press)
        {
            OnSubmit();
        }
    }

    private void OnSubmit()
    {
        _input.value = _input.value.Trim();
        // A name that is empty after trimming is ignored and the menu stays open.
        if (!string.IsNullOrEmpty(_input.value))
        {
            if (!UserData.IsPlayerCreated)
            {
                ConfirmBox.Open(SubmitConfirm, 
                    string.Format("\"{0}\" ok?", _input.value), 
                    delegate(){ MenuSkill.OpenMiniMenu(MiniMenu.PlayerNameMenu, true); });
            }

            MenuSkill.OpenMiniMenu(MiniMenu.PlayerNameMenu, false);
        }
    }

    private void SubmitConfirm()
    {
        if (!UserData.IsPlayerCreated)
        {
            UserData.SetPlayerDataString(DataString.PlayerName, _input.value, false);
            if (OnPlayerCreated != null)
            {
                OnPlayerCreated();
            }
        }
    }
}
