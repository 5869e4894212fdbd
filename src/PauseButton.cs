/*
 * Toggles the game pause on press-down while the player lives. After a PLAYER_DEATH message,
 * presses are ignored for the rest of this object's life.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
    private bool _playerAlive = true;

    void Awake()
    {
        GetComponent<Button>().OnButtonPress += OnBtnClick;
        Messenger.AddListener(Messages.PLAYER_DEATH, OnPlayerDeath);
    }

    void OnDestroy()
    {
        GetComponent<Button>().OnButtonPress -= OnBtnClick;
        Messenger.RemoveListener(Messages.PLAYER_DEATH, OnPlayerDeath);
    }

    private void OnPlayerDeath()
    {
        _playerAlive = false;
    }

    private void OnBtnClick(bool press)
    {
        if (press && _playerAlive)
        {
            GameDelta.TogglePause();
        }
    }
}
