/*
 * Draws a jagged lightning bolt between two points out of segments, each a LightningLine wrapping
 * a two-point Vectrosity line. Segments come from a static pool shared by every Lightning, which
 * Init fills with 250 lines or rebuilds. ShowLightning splits one straight segment into displaced
 * halves with random branches. A timer then steps through Appearing, Showing and Fading while
 * Update sets each segment's opacity. After Fading, the GameObject is deactivated and OnDisable
 * returns its segments to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightningLine{
	private Vectrosity.VectorLine _vLine;
	private static Texture _tex;

	static LightningLine(){
		// The texture is loaded once and shared by all lines.
		_tex = Resources.Load("Textures/LightningLine") as Texture;
	}

	public void RefreshLine(){
		// The underlying line is created only when missing, so DestroyLine followed by RefreshLine
		// rebuilds it.
		if(_vLine == null){
			_vLine = new Vectrosity.VectorLine(Lightning.LINE_NAME,new List<Vector3>(2),_tex,1f,Vectrosity.LineType.Discrete);
			_vLine.smoothWidth = false;
			_vLine.smoothColor = false;
			_vLine.layer = LayerManager._lDefault;
			_vLine.Draw3D();
			_vLine.active = false;
		}
	}

	public void DestroyLine(){
		Vectrosity.VectorLine.Destroy(ref _vLine);
	}

	public void SetPos(Vector3 sPt,Vector3 ePt){
		_vLine.points3[0] = sPt;
		_vLine.points3[1] = ePt;
	}

	private float _alpha = 1;
	public void Draw(float width){
		_vLine.active = true;
		// Branches carry a lower _alpha, so they are drawn thinner as well as fainter.
		_vLine.SetWidth(width * _alpha);
		_vLine.Draw3D();
	}

	public void Fade(float percent){
		_vLine.SetColor(Color32.Lerp(Lightning.COL_CLEAR,Lightning.COL_WHITE,percent * _alpha));
	}

	public void DeactivateLine(){
		_alpha = 1;
		Fade(0);
		// Resetting alpha makes a pooled line start at full strength on its next use.
		_vLine.active = false;
	}

	public Vector3 StartPoint{
		get{
			return _vLine.points3[0];
		}
	}

	public Vector3 EndPoint{
		get{
			return _vLine.points3[1];
		}
	}

	public float Alpha{
		get{
			return _alpha;
		}
		set{
			_alpha = value;
		}
	}
}
public class Lightning : MonoBehaviour {
	private enum LightningState{
		Appearing,
		Showing,
		Fading
	}
	
	private const int INIT_LIGHTNINGLINES = 250;

	public const string LINE_NAME = "L_";
	private const int NUM_GENERATIONS = 4;

	public readonly static Color32 COL_WHITE = new Color(1,1,1,1);
	public readonly static Color32 COL_CLEAR = new Color(1,1,1,0);

	public float _width = 0.005f;
	public float _alphaPercent = 0.75f;
	public float _branchOffset = 10f;
	public float _maximumOffset = 1.5f;

	public float _appearTime = 0.1f;
	public float _showTime = 0.4f;
	public float _fadeTime = 0.4f;

	private BetterList<Vector3> _linePositions;
	private BetterList<LightningLine> _lines;
	private BetterList<LightningLine> _tempLines;
	
	private static BetterList<LightningLine> _inactiveLines;
	
	private TimeDelayPlayer _td;
	private LightningState _state;

	public static void Init(){
		// Init must run before any Lightning draws, since _inactiveLines starts null; later calls
		// rebuild the pooled lines instead of adding more.
		if(_inactiveLines == null){
			_inactiveLines = new BetterList<LightningLine>();
			for(int i = 0; i < INIT_LIGHTNINGLINES; i++){
				_inactiveLines.Add(NewLightningLine());
			}
		} else {
			for(int i = 0; i < _inactiveLines.size; i++){
				_inactiveLines[i].DestroyLine();
				_inactiveLines[i].RefreshLine();
			}
		}
	}

	private void Awake(){
		_lines = new BetterList<LightningLine>();
		_tempLines = new BetterList<LightningLine>();

		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete,gameObject);
	}
	private void OnDisable(){
		if(!UserData.IsQuitting){
			Clear();
		}
	}
	private void Update(){
		float percent;
		
		switch(_state){
			case LightningState.Appearing:
				// Appearing uses an ease-out of the timer, Showing uses one minus an ease-in, and
				// Fading holds 0.
				percent = EaseFunctions.EaseQuad(_td.g_timer,_td.g_initTime,EaseType.EaseOut);
				break;
			case LightningState.Showing:
				percent = 1f - EaseFunctions.EaseQuad(_td.g_timer,_td.g_initTime,EaseType.EaseIn);
				break;
			default:
				percent = 0f;
				break;
		}
		
		for(int i = 0; i < _lines.size; i++){
			_lines[i].Fade(percent);
		}
	}

	public void ShowLightning(Vector3 startpt,Vector3 endpt){
		_state = LightningState.Appearing;
		
		Clear();
		
		float force = _maximumOffset;
		
		AddLine(startpt,endpt,1);
		// Without branches the count doubles each generation, reaching 16 after four. With a
		// branch on every split it triples, reaching 81.
		for(int i = 0; i < NUM_GENERATIONS; i++){
			for(int j = 0; j < _lines.size; j++){ 
				_tempLines.Add(_lines[j]);
			}
			
			for(int j = 0; j < _tempLines.size; j++){
				startpt = _tempLines[j].StartPoint;
				endpt = _tempLines[j].EndPoint;
				
				// New halves are appended at the end, so index 0 is always the next old segment,
				// which goes back to the pool.
				_inactiveLines.Add(_lines[0]);
				_lines.RemoveAt(0);
				
				Vector3 mid = (startpt + endpt) / 2f;
				Vector3 normal = endpt - startpt;
				// The midpoint moves along the xy perpendicular by up to ±force. Force halves each
				// generation, so by default it is 1.5, 0.75, 0.375, then 0.1875.
				mid += new Vector3(-normal.y,normal.x)/Mathf.Sqrt(normal.x * normal.x + normal.y * normal.y) * Random.Range(-force,force);
				
				float alpha = _tempLines[j].Alpha;
				
				AddLine(startpt,mid,alpha);
				AddLine(mid,endpt,alpha);
				
				// About two in three splits add a branch. It is 0.7 of the first half's vector,
				// rotated about the x axis by up to ±_branchOffset degrees, drawn at alpha times
				// _alphaPercent.
				if(Random.value > 0.33f){
					Vector3 point = (Quaternion.Euler(new Vector3(Random.Range(-_branchOffset,_branchOffset),0,0))) * (mid - startpt) * 0.7f;
					
					Vector3 end = point + mid;

					AddLine(mid,end,alpha * _alphaPercent);
				}
			}
			
			_tempLines.Clear();
			
			force /= 2f;
		}
		
		// Width scales with screen width, e.g. 0.005 at 1920 pixels gives 9.6.
		float width = _width * Screen.width;
		for(int i = 0; i < _lines.size; i++){
			_lines[i].Draw(width);
		}
		
		_td.StartDelay(_appearTime);
	}
	
	private void AddLine(Vector3 startPos,Vector3 endPos,float alpha){
		LightningLine temp = GetLightningLine();
		temp.Alpha = alpha;
		temp.SetPos(startPos,endPos);
		
		_lines.Add(temp);
	}
	
	private void TDComplete(){
		switch(_state){
			case LightningState.Appearing:
				_state = LightningState.Showing;
				_td.StartDelay(_showTime);
				break;
			case LightningState.Showing:
				_state = LightningState.Fading;
				_td.StartDelay(_fadeTime);
				break;
			default:
				// Deactivating triggers OnDisable, which returns the segments to the pool.
				gameObject.SetActive(false);
				break;
		}
	}
	
	private void Clear(){
		for(int i = 0; i < _lines.size; i++){
			_inactiveLines.Add(_lines[i]);
			_lines[i].DeactivateLine();
		}
		
		_lines.Clear();
	}

	private static LightningLine GetLightningLine(){
		if(_inactiveLines.size > 0){
			// An empty pool falls back to a new line, so the pool can grow beyond its initial
			// size.
			return _inactiveLines.Pop();
		}
		
		return NewLightningLine();
	}
	
	private static LightningLine NewLightningLine(){
		LightningLine temp = new LightningLine();
		temp.RefreshLine();
		return temp;
	}
}
