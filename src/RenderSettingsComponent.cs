/*
 * Holds a set of fog values in the inspector and, when Apply is called, copies all of them into
 * the scene's global RenderSettings.
 */
using UnityEngine;

public class RenderSettingsComponent : MonoBehaviour {

	public bool fog;
	public float start;
	public Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1);
	public FogMode fogMode = FogMode.Exponential;
	public float end = 1.3f;
	public float fogDensity = 0.01f;
	
	public void Apply () {
		RenderSettings.fog = fog;
		RenderSettings.fogColor = fogColor;
		RenderSettings.fogMode = fogMode;
		RenderSettings.fogDensity = fogDensity;
		RenderSettings.fogStartDistance = start;
		RenderSettings.fogEndDistance = end;
	}
	
}
