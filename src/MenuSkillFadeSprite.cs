/*
 * Fades a backdrop sprite along with a mini menu's camera slide, up to an alpha of 0.75. Alpha is
 * (1 - FadePercent) × 0.75, so a FadePercent of 0.4 gives 0.45. OnShowStart turns on per-frame
 * updates, and OnComplete stops them and sets the final value.
 */
using UnityEngine;

public class MenuSkillFadeSprite : MonoBehaviour
{
    public MenuSkill _menu;
    public UISprite _sprite;

    private const float ALPHA_FADE_AMNT = 0.75f;

    void Awake()
    {
        _menu.OnShowStart += OnFadeStart;
        _menu.OnComplete += OnComplete;
    }

    void OnDestroy()
    {
        _menu.OnShowStart -= OnFadeStart;
        _menu.OnComplete -= OnComplete;
    }

    void Update()
    {
        _sprite.alpha = (1 - _menu.FadePercent) * ALPHA_FADE_AMNT;
    }

    private void OnFadeStart()
    {
        enabled = true;

        if (_menu.Opening)
        {
            _sprite.alpha = (1 - _menu.FadePercent) * ALPHA_FADE_AMNT;
        }
        else
        {
            // A close starts from the fully faded-in value.
            _sprite.alpha = ALPHA_FADE_AMNT;
        }
    }

    private void OnComplete()
    {
        enabled = false;

        if (_menu.Opening)
        {
            _sprite.alpha = ALPHA_FADE_AMNT;
        }
        else
        {
            _sprite.alpha = 0;
        }
    }
}
