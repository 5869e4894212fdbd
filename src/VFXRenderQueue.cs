/*
 * Gives this object's renderer its own copy of its shared material, set to the configured render
 * queue. The copy is destroyed with the component.
 */
using UnityEngine;

public class VFXRenderQueue : MonoBehaviour {
	/// <summary>
	/// 3000 is Unity's Transparent queue.
	/// </summary>
	public int renderQueue = 3000;

	private Material mMat;
	
	void Start () {
		Renderer rend = GetComponent<Renderer>();

		if(rend == null) {
			ParticleSystem ps = GetComponent<ParticleSystem>();
			
			if (ps != null) {
				rend = ps.GetComponent<Renderer>();
			}
		}
		if(rend != null) {
			// Copying the shared material keeps the queue change from reaching other renderers
			// that use the same material.
			mMat = new Material(rend.sharedMaterial);
			mMat.renderQueue = renderQueue;
			
			rend.material = mMat;
		}
	}

	void OnDestroy() {
		if(mMat != null) {
			// Materials created with new are not destroyed with the GameObject, so they are
			// released here.
			Destroy(mMat);
		}
	}
}
