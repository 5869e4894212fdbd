/*
 * A Button variant for a chest offer: SetText shows a caption and a status word and tints the buy
 * sprite to match. Being affordable wins over holding a key, so the order is Buy, then Open, then
 * Locked. The label's gradient and outline colours are derived from the chosen tint. ChestOpened
 * hides the object.
 */
using UnityEngine;

public class Button_Chest : Button
{
    public enum BuyStatus
    {
        Buy,
        Unlock,
        Lock
    }

    // Public variables
    public UILabel _label;
    public UILabel _labelMessage;
    public UISprite _buyBtn;

    public Color _colBuy;
    public Color _colUnlock;
    public Color _colLocked;

    // Methods
    public void SetText(string text, bool affordable, bool hasKey)
    {
        _label.text = text;

        Color col;
        var status = BuyStatus.Lock;
        _labelMessage.text = "Locked";
        if (affordable)
        {
            status = BuyStatus.Buy;
            _labelMessage.text = "Buy";
        }
        else if (hasKey)
        {
            status = BuyStatus.Unlock;
            _labelMessage.text = "Open";
        }

        switch (status)
        {
            case BuyStatus.Buy:
                {
                    col = _colBuy;
                    break;
                }

            case BuyStatus.Unlock:
                {
                    col = _colUnlock;
                    break;
                }

            case BuyStatus.Lock:
                {
                    col = _colLocked;
                    break;
                }

            default:
                {
                    col = _colLocked;
                    break;
                }
        }

        _buyBtn.color = col;
        // Both colours are lerped toward the tint: with pure red, the gradient bottom is (1, 0.8,
        // 0.8) and the outline about (0.266, 0, 0).
        _labelMessage.gradientBottom = Color.Lerp(Color.white, col, 0.2f);
        _labelMessage.effectColor = Color.Lerp(Color.black, col, 0.266f);
    }


    public void ChestOpened()
    {
        gameObject.SetActive(false);
    }
}
