/*
 * Reports the position of any object on the hitable layer that enters this 3D trigger to each
 * registered detect listener.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyDetector : MonoBehaviour {
	private List<IEDetectListener> _detectListeners;
	
	void OnTriggerEnter(Collider col) {
		if(col.gameObject.layer == LayerManager._lHitable) {
			for(int i = 0; i < _detectListeners.Count; i++) {
				_detectListeners[i].EnemySpotted(col.transform.position);
			}
		}
	}
	
	public void AddDetectListener(IEDetectListener dl) {
		// The list is created on the first registration.
		if(_detectListeners == null) {
			_detectListeners = new List<IEDetectListener>();
		}
		_detectListeners.Add(dl);
	}
}
