/*
 * Drives every EnvironmentGenerator from one shared material. Awake resets that material's fog to
 * distance 1 and a clear color and subscribes to loading. The start type is generated when the
 * load screen starts fading in, and OnEnvironmentSwitch reports each generated type.
 */
using UnityEngine;

public class EnvironmentController : MonoBehaviour {
	public event System.Action<EnvironmentType> OnEnvironmentSwitch;

	public EnvironmentGenerator[] _environments;
	public EnvironmentType _envStart;
	public Material _mat;
	public Color _fogColor;

	Renderer[] _previousGrounds;

	void Awake() {
		_mat.SetFloat(ShaderManager.GetShaderProperty(ShaderProperties.FogDistance), 1f);
		_mat.SetColor(ShaderManager.GetShaderProperty(ShaderProperties.Color), Color.clear);
		LoadScreen.OnLoad += OnLoadingLvl;
	}

	void OnDestroy() {
		LoadScreen.OnLoad -= OnLoadingLvl;
	}

	void OnLoadingLvl(LoadStatus status) {
		if (status == LoadStatus.StartFadeIn) {
			Generate(_envStart);
		}
	}

	public void Generate(EnvironmentType type) {
		for (int i = 0; i < _environments.Length; i++) {
			_environments[i].Generate(type, _mat, _fogColor);
		}

		if (OnEnvironmentSwitch != null) {
			OnEnvironmentSwitch(type);
		}
	}

	public void DestroyAll() {
		Debug.Log("Fix me");
	}
	
	/// <summary>
	/// Returns the configured start type, which Generate does not update.
	/// </summary>
	public EnvironmentType EnvironmentType { get { return _envStart; } }
}
