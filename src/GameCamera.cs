/*
 * Exposes the scene camera as a static singleton and caches the world-space corners of its
 * viewport. The horizontal edges are stored as offsets from the camera position, so MinX and MaxX
 * follow the camera as it moves. The cache is rebuilt on every level-loaded message. Start raises
 * OnCameraInstanceStart so listeners can pick up the instance.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour {
	public static event System.Action<GameCamera> OnCameraInstanceStart;
	
	private Camera _cam;
	private static GameCamera _instance;
	private float _xMax;
	private float _xMin;
	private Vector2 _borderMax;
	private Vector2 _borderMin;
	private Transform transform;
	
	public static GameCamera Instance{
		get { return _instance; }
	}
	
	void Awake () {
		_cam = GetComponent<Camera>();
		transform = base.transform;
		_instance = this;
		// viewport
		_borderMin = _cam.ViewportToWorldPoint(Vector3.zero);
		_borderMax = _cam.ViewportToWorldPoint(Vector3.one);		

		// Offsets are relative to the camera. For example, a camera at x=5 with its left edge at
		// −3 gives _xMin = −8; after the camera moves to x=10, MinX returns 2.
		_xMin = (_borderMin.x - transform.position.x);
		_xMax = (_borderMax.x - transform.position.x);
        Messenger<Levels>.AddListener(Messages.LEVEL_LOADED, OnLvlLoad);
	}

    void OnDestroy() {
        Messenger<Levels>.RemoveListener(Messages.LEVEL_LOADED, OnLvlLoad);
    }

    void OnLvlLoad(Levels lvl) {
		_borderMin = _cam.ViewportToWorldPoint(Vector3.zero);
		_borderMax = _cam.ViewportToWorldPoint(Vector3.one);		

        _xMin = (_borderMin.x - transform.position.x);
		_xMax = (_borderMax.x - transform.position.x);
    }

    void Start() {
		if(OnCameraInstanceStart != null){
			OnCameraInstanceStart(_instance);
		}
	}
	
	public Camera MainCam{
		get { return _cam; }
	}
	
	public float PosX{
		get { return transform.position.x; }
	}
	
	public float MinX{
		get { return _xMin + transform.position.x; }
	}
	
	public float MaxX{
		get { return _xMax + transform.position.x; }
	}
	
	public float Width{
		// Returns the cached world x of the viewport's right edge rather than a distance between
		// the edges. It therefore depends on where the camera stood at the last refresh.
		get { 
			return _borderMax.x; 
		}
	}

	public float FarClipPlane{
		// The camera's z position plus its far clip distance.
		get { return transform.position.z + _cam.farClipPlane; }
	}

	public Vector2 BorderMin{
		get { return _borderMin; }
	}

	public Vector2 BorderMax{
		get { return _borderMax; }
	}

	public Vector2 GetViewToWorldPos(Vector2 pos){
		return _cam.ViewportToWorldPoint(pos);
	}
}
