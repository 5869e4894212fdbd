/*
 * Draws a tapered, colored Vectrosity line that follows a target and then shrinks into its head.
 * Launch collapses every point onto the target and enters Start, where only the head follows. When
 * the timer ends, the current length is frozen and Fly keeps the tail that far behind the head.
 * StartDecay slides the tail into the head over the same duration, after which the line is hidden
 * and the object deactivated. LateUpdate respaces the points evenly from tail to head every frame.
 */
using UnityEngine;
using Vectrosity;
using System.Collections.Generic;

public class TrailRendererMidevik : MonoBehaviour {
	private const string LINE_NAME = "";
	private const float HEAD_WIDTH = 0.055f;
	
	public Texture _tex;
	public Color32 _startCol;
	public Color32 _finishCol;
	public bool _clearStart;
	
	public int _numSegments = 3;
	public float _time = 0.2f;

	private int _numWidthSegments;
	//timer
	private TimeDelayPlayer _td;
	private Transform _target;
	private VectorLine _vLine;
	private TrailState _state;
	private Vector3 _tailPos;
	private Vector3 _headPos;

	//decay
	private Vector3 _savedTailPos;
	//launch
	private float _length;

	private List<float> _widths;

	private float _trailTime;

	private enum TrailState
	{
		Start,
		Fly,
		Decay,
	}

	private void Awake() {
		 _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>( TimerComplete, gameObject );

		_state = TrailState.Start;

		// There is one width and one color per gap between points, so 3 points give 2 widths and 2
		// colors.
		_numWidthSegments = _numSegments-1;

		_widths = new List<float>(_numWidthSegments);
		_vLine = new VectorLine(LINE_NAME, 
								new List<Vector3>(_numSegments), 
								_tex, 
								2f, 
								LineType.Continuous);

		_vLine.smoothWidth = true;
		_vLine.smoothColor = true;
		
		List<Color32> cols = new List<Color32>(_numWidthSegments);
		for ( int i = 0; i < _numWidthSegments; i++ ) {
			_widths.Add(0);
			// Colors run from _finishCol at the tail end to _startCol at the head end; with 3
			// points the divisor is 1, so index 0 is _finishCol and index 1 is _startCol.
			cols.Add( Color32.Lerp( _finishCol, _startCol, (float)i/(_numSegments-2) ) );
		}
		
		// Makes the head segment fully transparent and the one before it faint, at alpha
		// 1/_numSegments; the indices assume at least 3 points.
		if ( _clearStart ) {
			cols[_numSegments-2] = new Color32(_startCol.r, _startCol.g, _startCol.b, 0);
			cols[_numSegments-3] = new Color( _startCol.r/255f, _startCol.g/255f, _startCol.b/255f, 1.0f/_numSegments );
		}

		_vLine.layer = LayerManager._lDefault;
		//Assigns colors to the line by calculating in between colors
		_vLine.SetColors(cols);
		_vLine.Draw3D();
		_vLine.active = false;
		enabled = false;
	}
	private void OnDestroy() {
		if (_vLine != null) {
			VectorLine.Destroy(ref _vLine);
		}
	}

	private void LateUpdate() {
		switch ( _state ) {
			case TrailState.Start:
				_headPos = _target.position;
				break;
			case TrailState.Fly:
				_headPos = _target.position;
				// Places the tail on the line from the new head back through the old tail at the
				// frozen _length, so the trail turns with the motion without stretching.
				_tailPos = _headPos - ( _headPos-_tailPos ).normalized*_length;
				break;
			case TrailState.Decay:
				// At 50% of the timer the tail sits halfway between its saved spot and the head;
				// at 100% the line has zero length.
				_tailPos = Vector3.Lerp( _savedTailPos, _headPos, _td.g_percentComplete );
				break;
			default:
				break;
		}

		for ( int i = 0; i < _numSegments; i++ ) {
			// With 3 points the lerp factors are 0, 0.5 and 1.
			_vLine.points3[i] = Vector3.Lerp( _tailPos, _headPos, (float)i/_numWidthSegments );
		}

		_vLine.Draw3D();
	}
	
	private void TimerComplete() {
		switch( _state ) {
			case TrailState.Start:
				_state = TrailState.Fly;
				// The frozen length is how far the head moved away from the launch point during
				// the start time.
				_length = (_headPos-_tailPos).magnitude;
				break;
			case TrailState.Decay:
				_vLine.active = false;
				gameObject.SetActive(false);
				break;
			default:
				break;
		}
	}

	public void Launch( Transform target, float radius ) {
		Launch( target, radius, _time );
	}

	public void Launch( Transform target, float radius, float trailTime ) {
		_trailTime = trailTime;
		_state = TrailState.Start;
		_td.StartDelay( _trailTime );
		_tailPos = target.position;
		_headPos = _tailPos;
		_target = target;
		// Width scales with the radius and the screen width; for example, radius 1 on a
		// 1000-pixel-wide screen gives 55.
		float width = HEAD_WIDTH*radius*Screen.width;
		
		// The head end gets the full width.
		_widths[_numWidthSegments-1] = width;
		for ( int i = 1; i < _numWidthSegments-1; i++ ) {
			// Inner segments widen towards the head, width times i/count; index 0 keeps its
			// earlier value.
			_widths[i] = width * ( (float)i/_numWidthSegments );
		}

		for ( int i = 0; i < _numSegments; i++ ) {
			// With every point stacked on the target, the first draw has no visible length until
			// the head moves.
			_vLine.points3[i] = _tailPos;
		}

		_vLine.SetWidths( _widths );
		_vLine.active = true;
		_vLine.Draw3D();
		enabled = true;
	}

	public void StartDecay() {
		_savedTailPos = _tailPos;
		_state = TrailState.Decay;
		// Decay takes the same duration that Launch used for the start phase.
		_td.StartDelay( _trailTime );
	}
}
