/*
 * Applies the standalone fog settings at Awake and applies them again each time a level-loaded
 * message arrives, so each loaded level gets the same fog.
 */
using UnityEngine;

public class SceneFogSetter : MonoBehaviour
{
	public RenderSettingsComponent _editor;
	public RenderSettingsComponent _mobile;
	public RenderSettingsComponent _standalone;
	public RenderSettingsComponent _webGL;
	public RenderSettingsComponent _ios;
	public RenderSettingsComponent _windowsPhone;
	
	RenderSettingsComponent _render;
	
	void Awake()
	{
		_render = _standalone;
		
		_render.Apply();

		Messenger<Levels>.AddListener(Messages.LEVEL_LOADED, this.OnLoadLevel);
	}

	void OnDestroy()
	{
		Messenger<Levels>.RemoveListener(Messages.LEVEL_LOADED, this.OnLoadLevel);
	}

	void OnLoadLevel(Levels level)
	{
		_render.Apply ();
	}
}
