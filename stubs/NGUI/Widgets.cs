// Stand-in for NGUI: widgets (UIWidget, UISprite, UITexture, UILabel) and UIPanel keep what is set and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    /// <summary>
    /// Both anchor methods do nothing here. In NGUI they recompute the widget's rectangle from its
    /// anchors.
    /// </summary>
    public void ResetAnchors()
    {
    }

    public void UpdateAnchors()
    {
    }
}

public abstract class UIBasicSprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
}

public class UITexture : UIBasicSprite
{
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
    public Color gradientBottom = Color.white;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public bool widgetsAreStatic;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
}

public static class UIDrawCall
{
    public enum Clipping
    {
        None,
        TextureMask,
        SoftClip,
        ConstrainButDontClip,
    }
}
