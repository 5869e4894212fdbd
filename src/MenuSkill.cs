/*
 * Drives mini menus that sit off to one side in additively loaded scenes and are shown by sliding
 * a camera toward them. Static members track which mini menu scenes are loaded and hold one
 * Action<bool> per MiniMenu value. OpenMiniMenu either loads a scene and raises that event once a
 * zero-length timer fires, or raises it at once. Each instance handles its own menu's event in
 * OnMiniMenuOpen, sets a status and starts its TimeDelay; Complete then advances the status while
 * LateUpdate eases the camera between its start offset and zero. Menus begin hidden because Start
 * runs the Closing branch of Complete.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class MenuSkill : MonoBehaviour
{
	/// <summary>
	/// Mini menus that Init skips; they load later through LoadMiniMenu or OpenMiniMenu.
	/// </summary>
	private static readonly MiniMenu[] DONT_LOAD_ON_INIT = 
        new MiniMenu[2] { MiniMenu.LeaderboardMenu, MiniMenu.CreditsMenu };

	/// <summary>
	/// The static arrays are indexed by casting a MiniMenu to int, so its values must run from 0 to
	/// MINI_MENU_COUNT - 1.
	/// </summary>
	public static readonly int MINI_MENU_COUNT = Enum.GetNames(typeof(MiniMenu)).Length;
	private static readonly Vector3 V_ZERO = new Vector3(0, 0, 0);
    /// <summary>
    /// Shared x position for the next instance: each Awake places its menu there and then adds
    /// Screen.width, so the menus line up side by side at y -3000.
    /// </summary>
    private static float _moveOffset = 0;
		
	public Button[] _btnsBack;
    public MiniMenu _menu;
	public Transform _camera;
	public Vector3 _startOffsetCam;
    public Collider _blocker;
   
    public bool _dontDestroy = true;
    public bool _pauseGame = true;
		
	public float _fadeInTime = 1.5f;
	public float _fadeOutTime = 1.5f;
    private int SKILLMENU_YPOS = -3000;
    private MenuStatus _status;
	private bool _opening = false;
	private TimeDelay _td;
	private Vector3 _camInitPos;
	private Vector3 _startpos;
	private Vector3 _targetPos;
	private float _initDistance = 0;
	
	private static GameObject _lastInstance;
    private static Action<bool>[] _miniMenuEvent = new Action<bool>[MINI_MENU_COUNT];
    private static bool[] _miniMenusLoaded = new bool[MINI_MENU_COUNT];
    private static bool _isInit = false;
    private static TimeDelay _tdLoadMiniMenu;
    /// <summary>
    /// Holds only the most recent unloaded menu asked to open; TDComplete raises the event for this
    /// one.
    /// </summary>
    private static MiniMenu _miniMenuLoad;

    public event Action OnShowStart, OnComplete;

    public static void AddMiniMenuListener(MiniMenu miniMenu, Action<bool> callBack)
    {
        _miniMenuEvent[(int)miniMenu] += callBack;
    }

    public static void RemoveMiniMenuListener(MiniMenu miniMenu, Action<bool> callBack)
    {
        _miniMenuEvent[(int)miniMenu] -= callBack;
    }

    public static void Init()
    {
		// Runs once; later calls do nothing.
		if (!_isInit)
		{
			for (int i = 0; i < _miniMenusLoaded.Length; i ++)
			{
				_miniMenusLoaded[i] = false;
			}		
			
			_isInit = true;
			
			for (int i = 0; i < MINI_MENU_COUNT; i ++)
			{
				bool loadIt = true;
				
				for (int p = 0; p < DONT_LOAD_ON_INIT.Length; p ++)
				{
					if (i == (int)DONT_LOAD_ON_INIT[p])
					{
						loadIt = false;
						break;
					}				
				}
				
				if (loadIt)
				{
					LoadMiniMenu((MiniMenu)i);
				}
				
				// Skipped menus stay flagged as not loaded, so OpenMiniMenu loads them on demand.
				_miniMenusLoaded[i] = loadIt;
			}
		}
    }

    private static void TDComplete()
    {
        if (_miniMenuEvent[(int)_miniMenuLoad] != null)
        {
            _miniMenuEvent[(int)_miniMenuLoad](true);
        }
    }

    public static void LoadMiniMenu(MiniMenu menu)
    {
        // The flag stops a second additive load of the same scene; the scene name is the enum
        // value's name.
        if (!_miniMenusLoaded[(int)menu])
        {
            _miniMenusLoaded[(int)menu] = true;
            
            SceneManager.LoadScene(menu.ToString(), LoadSceneMode.Additive);
        }
    }

    public static void OpenMiniMenu(MiniMenu menu, bool open)
    {
        // A scene loaded with LoadScene is only in place from the next frame, so opening goes
        // through a zero-length delay whose callback TDComplete raises the event with true.
        // Closing an unloaded menu only loads it.
        if (!_miniMenusLoaded[(int)menu])
        {
            LoadMiniMenu(menu);
            
            if (open)
            {
                if (_tdLoadMiniMenu == null)
                {
                    // One shared timer object survives scene loads and is reused for later
                    // requests.
                    GameObject go = new GameObject("MiniMenuLoad");
                    GameObject.DontDestroyOnLoad(go);
                    _tdLoadMiniMenu = TimerManager.AddTimerCallBack<TimeDelay>(TDComplete, go);
                }
                _miniMenuLoad = menu;
                _tdLoadMiniMenu.StartDelay(0);
            }
        }
        else if (_miniMenuEvent[(int)menu] != null)
        {
            _miniMenuEvent[(int)menu](open);
        }
    }

    void Awake()
    {
        // Marks the menu loaded even when its scene came in some other way; OnDestroy clears the
        // flag so a later open loads the scene again.
        _miniMenusLoaded[(int)_menu] = true;
        transform.position = new Vector3(_moveOffset, SKILLMENU_YPOS, 0);
        _moveOffset += Screen.width;
        
        if (_dontDestroy)
        {
            DontDestroyOnLoad(this);
        }
		
		for (int i = 0; i < _btnsBack.Length; i ++)
		{
			_btnsBack[i].OnButtonClick += OnBackClick;
		}
		
		// Each time the timer completes it calls Complete, which advances the status.
		_td = TimerManager.AddTimerCallBack<TimeDelay>(Complete, gameObject);		
		_camInitPos = _startOffsetCam;		
		// Distance of the closed camera position from zero, used as the divisor in FadePercent.
		_initDistance = Vector3.Distance(V_ZERO, _startOffsetCam);
        AddMiniMenuListener(_menu, OnMiniMenuOpen);
        Messenger<Levels>.AddListener(Messages.LEVEL_PRELOAD, InitMenu);
        UserData.OnDataErased += OnDataErased;
    }

    void OnDestroy()
    {
        _miniMenusLoaded[(int)_menu] = false;

        for (int i = 0; i < _btnsBack.Length; i ++)
		{
			_btnsBack[i].OnButtonClick -= OnBackClick;
		}
        RemoveMiniMenuListener(_menu, OnMiniMenuOpen);
        UserData.OnDataErased -= OnDataErased;
        Messenger<Levels>.RemoveListener(Messages.LEVEL_PRELOAD, InitMenu);
    }
	
	void OnEnable()
	{
		// IsOpen reports on whichever instance's component was enabled last, and enabled is
		// toggled on every transition.
		_lastInstance = gameObject;
        // Subscribed only while the component is enabled, and Complete disables it at the end of
        // each transition, so a data load reaches a menu only while it is mid-transition.
        UserData.OnDataLoaded += OnDataLoaded;
	}

    void OnDisable()
    {
        UserData.OnDataLoaded -= OnDataLoaded;
    }

    private void OnDataLoaded()
    {
        // Forces an immediate close: the Closing branch of Complete snaps the camera back and
        // hides the menu without animating.
        _status = MenuStatus.Closing;
        Complete();
    }

    private void OnDataErased()
    {
        if (gameObject.activeSelf)
        {
            OnMiniMenuOpen(false);
        }
    }
	
	void Start()
	{
		_status = MenuStatus.Closing;
		Complete();
	}
		
	void LateUpdate()
	{
		// Only Opening and Closing animate, both from _startpos to _targetPos, with ease-out for
		// opening and ease-in for closing; in OpenDelay the camera stays put.
		switch (_status)
		{
		case MenuStatus.Opening: 
			_camera.localPosition = Vector3.Lerp(_startpos, _targetPos, 
				EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseOut));
			break;
			
		case MenuStatus.Closing: 
			_camera.localPosition = Vector3.Lerp(_startpos, _targetPos, 
				EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseIn));
			break;
		}
	}

	private void Complete()
	{
		switch (_status)
		{
            // Reached one timer tick after an open request: enabling the component lets LateUpdate
            // run, and the slide itself lasts _fadeInTime.
            case MenuStatus.OpenDelay:
                enabled = true;
                _opening = true;
                _status = MenuStatus.Opening;
                _td.StartDelay(_fadeInTime);
                break;
		case MenuStatus.Opening:
			enabled = false;
			_camera.localPosition = V_ZERO;

            if (OnComplete != null)
                OnComplete();
			break;
					
		// Reached when a close finishes, or when it is forced by Start or OnDataLoaded. The camera
		// returns to its start offset and the whole object is deactivated.
		case MenuStatus.Closing:
			_td.StopDelay();
			_opening = false;
			enabled = false;
			_camera.localPosition = _camInitPos;

            NGUITools.SetActive(gameObject, false);
            if (OnComplete != null)
                OnComplete();
				
			break;
		}
	}

    private void InitMenu(Levels level)
    {
		// On level preload the menu is hidden at once and left in OpenDelay without starting the
		// timer.
		_opening = false;
		_camera.localPosition = _camInitPos;
        NGUITools.SetActive(gameObject, false);
        _status = MenuStatus.OpenDelay;
    }
	
	public bool Opening
	{
		get { return _opening; }
	}
	
	public float FadePercent
	{
		// Gives 1 with the camera at its start offset and 0 when fully open. For a start offset of
		// (0, 0, -10) with the camera at (0, 0, -4), it gives 4 / 10 = 0.4.
		get { return Vector3.Distance(_camera.localPosition, V_ZERO) / _initDistance; }
	}
	
	public static bool IsOpen
	{
		get 
		{ 
			if (_lastInstance == null)
			{
				return false;
			}
			return _lastInstance.activeSelf; 
		}
	}
    private void OnMiniMenuOpen(bool open)
    {
        // While no player exists, any menu other than the name menu is replaced by the name menu.
        if (open && !UserData.IsPlayerCreated && _menu != MiniMenu.PlayerNameMenu)
        {
            OpenMiniMenu(MiniMenu.PlayerNameMenu, true);
        }
        else
        {
            // The blocker collider follows the requested state even when no transition starts.
            _blocker.enabled = open;
            // A repeated request for the current state starts nothing, but OnShowStart still fires
            // below.
            if (open != _opening)
            {
                // Starting from the current camera position lets a reversal mid-slide continue
                // from where the camera is instead of jumping.
                _startpos = _camera.localPosition;
                
                if (open)
                {
                    // Activates the object only when no delay is running.
                    if (!_td.g_isRunning)
                    {
                        NGUITools.SetActive(this.gameObject, true);
                    }
                    
                    _targetPos = V_ZERO;
                    _status = MenuStatus.OpenDelay;
                    // A zero delay passes through Complete's OpenDelay branch on the next timer
                    // tick.
                    _td.StartDelay(0);
                }
                else
                {
                    _targetPos = _camInitPos;
                    enabled = true;
                    _status = MenuStatus.Closing;
                    _td.StartDelay(_fadeOutTime);
                }
                
                if (_pauseGame)
                {
                    GameDelta.Pause(open);
                }

                _opening = open;
            }
			
			if (OnShowStart != null)
            	OnShowStart();
        }
    }
	
	/// <summary>
	/// Acts only on press-down (true) and reuses the back-button path.
	/// </summary>
	void OnBackPress(bool press)
	{
		if (press)
		{
			OnBackClick();
		}
	}
	
	private void OnBackClick()
	{
        OpenMiniMenu(_menu, false);
	}
	
	private enum MenuStatus
	{
        OpenDelay,
		Opening,
		Closing,
	}
}
