/*
 * Lets the player page through per-character stats, with index -1 standing for the overall totals.
 * Awake collects every StatDisplay child and has each one capture its base background colour; the
 * arrow buttons then step the index and refresh. Refresh passes the index to each StatDisplay for
 * both values and colours, then sets the title. It shows the character's name or "Locked", tinted
 * with its colour, or "Overall" with the saved original tints.
 */
using UnityEngine;

public class StatDisplayDragon : MonoBehaviour 
{
    public UILabel _name;
    public Button _nextDragon;
    public Button _prevDragon;

    StatDisplay[] _displays;

    Color _initTextGradCol;
    Color _initTextEffectCol;

    int _currentDragon = -1;

	// Use this for initialization

    void Awake()
    {
        _currentDragon = -1;
        _displays = GetComponentsInChildren<StatDisplay>();

        // Saved so that returning to Overall can undo the per-character tint.
        _initTextGradCol = _name.gradientBottom;
        _initTextEffectCol = _name.effectColor;

        for (int s = 0; s < _displays.Length; s++)
        {
            _displays[s].InitColor();
        }

        _nextDragon.OnButtonPress += NextDragon;
        _prevDragon.OnButtonPress += PrevDragon;
    }

    void OnDestroy()
    {
        _nextDragon.OnButtonPress -= NextDragon;
        _prevDragon.OnButtonPress -= PrevDragon;
    }

    void OnEnable()
    {
        Refresh();
    }

    void Refresh()
    {
        for (int s = 0; s < _displays.Length; s++)
        {
            _displays[s].Refresh(_currentDragon);
            _displays[s].UpdateColors(_currentDragon);
        }

        if (_currentDragon > -1)
        {
            if(UserData.CheckDragonUnlocked(_currentDragon))
                _name.text = UserData.FamiliarHolder.Familiars[_currentDragon].Display.Name;
            else
                _name.text = "Locked";

            Color col = UserData.FamiliarHolder.Familiars[_currentDragon].DisplayLocked.Col;
            // The outline sits 25% of the way from black to the character colour and the lower
            // gradient 40% from white, which keeps the tint muted; the locked display colour is
            // used whether or not the character is unlocked.
            _name.effectColor = Color.Lerp(Color.black, col, 0.25f);
            _name.gradientBottom = Color.Lerp(Color.white, col, 0.4f);
        }
        else
        {
            _name.text = "Overall";
            _name.effectColor = _initTextEffectCol;
            _name.gradientBottom = _initTextGradCol;
        }
       
    }

    void NextDragon(bool press)
    {
        if(press)
        {
            _currentDragon++;
            // Wraps past the last character back to -1 (Overall); with 3 characters, the order is
            // -1, 0, 1, 2, -1.
            if (_currentDragon >= UserData.FamiliarHolder.Familiars.Length)
            {
                _currentDragon = -1;
            }
            Refresh();
        }
    }

    void PrevDragon(bool press)
    {
        if (press)
        {
            _currentDragon--;
            // Going below -1 wraps to the last character, so paging backward follows the same
            // cycle in reverse.
            if (_currentDragon < -1)
            {
                _currentDragon = UserData.FamiliarHolder.Familiars.Length - 1;
            }
            Refresh();
        }
    }

	
	
	
}
