/*
 * A Button whose SetText writes the given text into its assigned label.
 */
using UnityEngine;

public class Button_Labeled : Button
{
    // Public variables
    public UILabel _label;

    // Methods
    public void SetText(string text)
    {
        _label.text = text;
    }
}
