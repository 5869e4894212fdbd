/*
 * Shows a spell reward panel for rewarded video ads. GameAds reports the latest reward and whether
 * it was earned. The panel appears when a reward is known and either earned or an ad is ready,
 * tinted with the spell's colour. Once the reward is earned, the button is hidden and the label
 * reads "Reward". Otherwise the panel is hidden and the background shrinks to its no-bonus height.
 * The display refreshes on enable and when an earned reward arrives.
 */
using CustomMidevik;
using UnityEngine;

public class VideoAdBonusDisplay : MonoBehaviour
{
    public UIWidget				_bonusDisplay;
    public UIWidget				_bkg;
    public UISprite				_bkgBonusDisplay;
    public int					_bkgHeightBonus;
    public int					_bkgHeightNoBonus;

    public UILabel				_rewardText;
    public Button				_btnReward;
    public UISpellDisplay		_display;

    public UISprite				_rewardFg;
    public UISprite				_rewardBkg;
    Drop_Spell					_lastReward;
    string						_initRewardText;
    bool						_wasEarned;


    void Awake()
    {
        ShowRewardDisplay(false);
        // The label's starting text is cached so it can be restored after the earned text has
        // replaced it.
        _initRewardText = _rewardText.text;

        GameAds.OnConnectionFailed	+= OnConnectionFailed;
        GameAds.OnRewardSet			+= OnAdRewardSet;
        _btnReward.OnButtonPress	+= OnPressBtn;
    }

    void OnEnable()
    {
        UpdateDisplay();
    }

    void OnDestroy()
    {
        GameAds.OnConnectionFailed -= OnConnectionFailed;
        GameAds.OnRewardSet			-= OnAdRewardSet;
        _btnReward.OnButtonPress	-= OnPressBtn;
    }

    void OnPressBtn(bool press)
    {
    }

    void OnConnectionFailed()
    {
    }

    void OnAdRewardSet(Drop_Spell reward, bool earned)
    {
        _lastReward = reward;
        _wasEarned = earned;

        // An unearned reward is stored without refreshing, so it shows only at the next enable.
        if (earned)
        {
            UpdateDisplay();
        }
    }

    void UpdateDisplay()
    {
        // With no reward yet, or with an unearned reward and no ad ready, the panel is hidden.
        if (_lastReward != null && (_wasEarned || GameAds.CheckAdReady()))
        {
            ShowRewardDisplay(true);
            NGUITools.SetActive(_btnReward.gameObject, !_wasEarned);
            _rewardText.text	= _wasEarned ? "Reward" : _initRewardText;

            Color col			= _lastReward.Spell.UIDisplay.Col;
            _rewardFg.color		= col;
            MidevikValues.ApplyBkgColor(_rewardBkg, col, _rewardBkg.alpha);
            MidevikValues.ApplyBkgColor(_bkgBonusDisplay, col, _bkgBonusDisplay.alpha);
            MidevikValues.ApplyTextColor(_rewardText, col);

            _display.UpdateSpell(_lastReward.Spell.UIDisplay, gameObject.layer);
        }
        else
            ShowRewardDisplay(false);
    }

    void ShowRewardDisplay(bool show)
    {
        _bonusDisplay.gameObject.SetActive(show);
        if (show)
            _bkg.height = _bkgHeightBonus;
        else
        {
            // The shrunk background and the hidden spell icon keep the no-bonus layout free of
            // reward content.
            _bkg.height = _bkgHeightNoBonus;
            _display.HideSpell();
        }
    }
}
