/*
 * Restyles a toggle button whenever the required ButtonCheck reports activation: true applies the
 * on sprite name and colour, false the off pair. The sprite name goes to _sprite, while the colour
 * goes to the separate _bkg sprite.
 */
using UnityEngine;

[RequireComponent(typeof(ButtonCheck))]
public class ButtonColorSwitch : MonoBehaviour
{
    // Public variables
    public UISprite _sprite;
    public UISprite _bkg;
    public Color _on;
    public Color _off;
    public string _onSprite;
    public string _offSprite;

    #region Unity

    private void Awake()
    {
        GetComponent<ButtonCheck>().OnActivate += Activate;
    }


    private void OnDestroy()
    {
        GetComponent<ButtonCheck>().OnActivate -= Activate;
    }
    #endregion

    #region Methods (private)

    private void Activate(bool activate)
    {
        if (activate)
        {
            ActivateSprite(_onSprite, _on);
        }
        else
        {
            ActivateSprite(_offSprite, _off);
        }
    }


    private void ActivateSprite(string name, Color col)
    {
        _sprite.spriteName = name;
        _bkg.color = col;
    }
    #endregion
}
