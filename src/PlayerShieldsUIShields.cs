/*
 * Colors the shield HUD and shows either the fire sprite set or the normal one. It then shows one
 * of two layer icons according to the health left.
 */
using UnityEngine;

public class PlayerShieldsUIShields : MonoBehaviour
{
    public Color _colShield;
    public Color _colShieldFire;
    public UISprite _progBar;
    public UISprite[] _fireShieldSprites;
    public UISprite[] _shieldSprites;
    public UIWidget _shieldOne;
    public UIWidget _shieldTwo;

    public void UpdateShields(int health, bool fireShields)
    {
        _progBar.color = fireShields ? _colShieldFire : _colShield;

        for (int i = 0; i < _fireShieldSprites.Length; i++)
        {
            _fireShieldSprites[i].enabled = fireShields;
        }

        for (int i = 0; i < _shieldSprites.Length; i++)
        {
            _shieldSprites[i].enabled = !fireShields;
        }

        // A health of 2 or more shows only _shieldTwo, exactly 1 shows only _shieldOne, and 0 or
        // less hides both.
        _shieldTwo.alpha = health > 1 ? 1 : 0;
        _shieldOne.alpha = health == 1 ? 1 : 0;
    }
}
