/*
 * When the standalone flag is set, sets the sibling widget's width and height at Awake to fixed
 * values.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class ResizeNGUIWidgetOnSelectedPlatforms : MonoBehaviour 
{
	public bool _standalone;

	public int _x;
	public int _y;

	void Awake()
	{
		if (this._standalone)
			Resize();
	}

	void Resize()
	{
		UIWidget widget = GetComponent<UIWidget>();

		widget.width = this._x;
		widget.height = this._y;
	}
}
