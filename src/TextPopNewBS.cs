using UnityEngine;

public class TextPopNewBS : MonoBehaviour 
{
	public UILabel _label;
	public Animation _anim;
	public float _showTime = 1;
	public float _fadeTime = 0.33f;
	public float _initAlpha = 1;
	
	private ShowStatus _status;
	private Transform _transform;
	private TimeDelayPlayer _td;
	
	private enum ShowStatus
	{
		Appearing,
		Fading,
	}
	
	private void Awake()
	{		
		//timer
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>( TDComplete, gameObject );

		// save components
		_transform = GetComponent<Transform>();

		// Parents to the popup manager at once, so a later SetParent to the same transform does
		// nothing.
		SetParent( PopTextMgr.Transform_ );

		enabled = false;
	}
	
	private void Update()
	{
		// Runs only during the fade, so alpha drops from 1 to 0 over the fade time.
		_label.alpha = 1.0f - _td.g_percentComplete;
	}
	
	public void PopMessage( string msg, Vector3 pos, Transform parent )
	{
		// set parent if not set
		SetParent( parent );

		// set position
		_transform.position = new Vector3(pos.x, pos.y, 0);
		
		// play the animation cycle
		_anim.Play();
		
		// set message
		_label.text = msg;
		
		// init alpha for transition
		_label.alpha = _initAlpha;
		
		// set status go to Appearing at start
		_status = ShowStatus.Appearing;
		
		// wait to badeAlpha time, then bada boom we switch to fading
		_td.StartDelay(_showTime);
	}
	
	private void SetParent( Transform t ) {
		// Reparents only on change; reparenting resets scale to one and tells NGUI to rebuild the
		// widget's panel.
		if ( _transform.parent == null || _transform.parent.GetInstanceID() != t.GetInstanceID() ) {
			_transform.parent = t;
			_transform.localScale = Vector3.one;
			NGUITools.MarkParentAsChanged (gameObject);
		}
	}
	
	private void TDComplete()
	{		
		// Two timer phases: after the show time the fade starts and Update is enabled; after the
		// fade time the text is hidden.
		switch( _status ) 
		{
			case ShowStatus.Appearing:
				_status = ShowStatus.Fading;
				_td.StartDelay( _fadeTime );
				enabled = true;
				break;
			case ShowStatus.Fading:
				enabled = false;
				// deactivate text
				gameObject.SetActive(false);
				break;
		}
	}
}
