/*
 * Places a LineRenderer's two points at two transforms plus a shared offset. SetTransforms chooses
 * whether Update tracks them every frame; otherwise UpdatePositions must be called. Awake keeps
 * Update off until transforms are set.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class LineRendererTransform : MonoBehaviour {

	public Vector3 _offset;
	private Transform _start;
	private Transform _end;

	private LineRenderer _lr;

	private void Awake(){
		Debug.Log("Line Renderer");
		_lr = GetComponent<LineRenderer>();
		enabled = false;
	}
	private void OnDestroy(){
	}

	private void OnShow(bool show){
		gameObject.SetActive(show);
	}

	public void SetTransforms(Transform start,Transform target,bool update){
		this._start = start;
		this._end = target;

		enabled = update;
	}

	public void UpdatePositions(){
		_lr.SetPosition(0,_start.position + _offset);
		_lr.SetPosition(1,_end.position + _offset);
	}

	private void Update(){
		UpdatePositions();
	}
}
