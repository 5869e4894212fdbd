using UnityEngine;

/// <summary>
/// Sets the NGUI panel to have a soft clip
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class SetSoftClipOnAwake : MonoBehaviour
{
	/// <summary>
	/// Soft clipping is applied in Start, after the panel has been set up.
	/// </summary>
	void Start()
	{
		GetComponent<UIPanel>().clipping = UIDrawCall.Clipping.SoftClip;
	}
}
