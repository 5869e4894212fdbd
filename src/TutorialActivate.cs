using UnityEngine;

public class TutorialActivate : MonoBehaviour 
{
    public UISprite _sprite;
	// Use this for initialization
	void Awake () {
        // The sprite is hidden while the saved tutorial value is below Complete.
        if(UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Tutorial) < (int)TutorialStep.Complete)
        {
            _sprite.alpha = 0;
        }
        else
        {
            _sprite.alpha = 1f;
        }
	}
}
