/*
 * Runs level transitions as a static state machine: a LEVEL_FADE_START message fades the screen
 * out, then timer completions step through preload, scene load, a loaded notification and a fade
 * back in. Each step sets _fade and restarts the single TimeDelay, whose callback TDComplete moves
 * to the next state, while Update animates alpha from the timer's progress. The state lives in
 * static fields, so FadePercent and IsLoadingLevel can be read without an instance. OnLoad reports
 * each state as it is entered.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScreen : MonoBehaviour {
	public static System.Action<LoadStatus> OnLoad;
    public UIWidget _background;
    public UIWidget _foreground;
    public Collider _blocker;
    public float _fadeOutTime = 0.5f;
    public float _fadeInTime = 1.0f;


    /// <summary>
    /// These are static, so their values are shared by every instance and can be read through the
    /// static properties.
    /// </summary>
    static LoadStatus _fade = LoadStatus.FadeIn;
    static TimeDelay _tdFade;
    static float _fadePercent = 0.0f;
    static Levels _levelToLoad;
    static float _startAlpha = 0.0f;
    static bool _levelLoad = false;

    static bool _isLoadingLevel = false;
    public static bool IsLoadingLevel {
        get { return _isLoadingLevel; }
    }

    void Awake() {
        _tdFade = TimerManager.AddTimerCallBack<TimeDelay>(TDComplete, gameObject);
        _foreground.alpha = 0.0f;
    }

    void Start() {
        // On scene start the machine goes straight to StartFadeIn, so a freshly loaded scene fades
        // in from the overlay.
        _fade = LoadStatus.StartFadeIn;
        _tdFade.StartDelay(0.0f);
        _fadePercent = 0.0f;
		if (OnLoad != null)
			OnLoad(_fade);
        Messenger<Levels>.AddListener(Messages.LEVEL_FADE_START, OnLoadLevel);
    }

    void OnDestroy() {
        Messenger<Levels>.RemoveListener(Messages.LEVEL_FADE_START, OnLoadLevel);
    }

    void OnLoadLevel(Levels level) {
        // A second request that arrives during a load is ignored.
        if (!_isLoadingLevel) {
            _isLoadingLevel = true;
            _blocker.enabled = true;
            _levelToLoad = level;
            gameObject.SetActive(true);
            _startAlpha = _background.alpha;
            _fade = LoadStatus.FadeOut;
            // The fade-out duration shrinks with the alpha the background already has. With 0.5 s
            // and alpha 0.4 it lasts 0.3 s, and at alpha 1 its length is zero.
            _tdFade.StartDelay(_fadeOutTime - _startAlpha * _fadeOutTime);
            _fadePercent = 0.0f;
            if (OnLoad != null)
                OnLoad(_fade);
        }
    }

    void TDComplete() {
        switch (_fade) {
            case LoadStatus.FadeOut:
                _background.alpha = 1.0f;
                _foreground.alpha = 1.0f;
                _fade = LoadStatus.LevelPreload;
                // A zero-length delay moves on at the next timer completion instead of inline, so
                // OnLoad reports each state separately.
                _tdFade.StartDelay(0.0f);
                break;
            case LoadStatus.LevelPreload:
                Messenger<Levels>.Broadcast(Messages.LEVEL_PRELOAD, _levelToLoad);
                _fade = LoadStatus.LevelLoad;
                _tdFade.StartDelay(0.0f);
                break;
            case LoadStatus.LevelLoad:
                _levelLoad = true;
                _blocker.enabled = false;
                SceneManager.LoadScene(_levelToLoad.ToString());
                _fade = LoadStatus.LevelLoadComplete;
                // Waits 0.05 s after LoadScene before announcing LEVEL_LOADED.
                _tdFade.StartDelay(0.05f);
                break;
            case LoadStatus.LevelLoadComplete:
                Messenger<Levels>.Broadcast(Messages.LEVEL_LOADED, _levelToLoad);
                _fade = LoadStatus.StartFadeIn;
                _tdFade.StartDelay(0.0f);
                break;
            case LoadStatus.StartFadeIn:
                _isLoadingLevel = false;
                _fade = LoadStatus.FadeIn;
                _tdFade.StartDelay(_fadeInTime);
                break;
            case LoadStatus.FadeIn:
                _background.alpha = 0.0f;
                _foreground.alpha = 0.0f;
                _fade = LoadStatus.Complete;
                gameObject.SetActive(false);
                Messenger.Broadcast(Messages.LEVEL_FADE_COMPLETE);
                break;
        }
		if (OnLoad != null)
			OnLoad(_fade);
    }

    void Update() {
        //update fade
        switch (_fade) {
            case LoadStatus.FadeIn:
                _background.alpha = 1.0f - _tdFade.g_percentComplete;
                if (_levelLoad) {
                    // The foreground fades twice as fast as the background: at 0.3 of the fade-in
                    // it is 0.4, and from halfway on it stays at 0.
                    float newAlpha = (1.0f - _tdFade.g_percentComplete * 2.0f);
                    if (newAlpha < 0) newAlpha = 0;
                    _foreground.alpha = newAlpha;
                }
                break;
            case LoadStatus.FadeOut:
                float alpha = Mathf.Lerp(_startAlpha, 1.0f, _tdFade.g_percentComplete);
                _background.alpha = alpha;
                _foreground.alpha = alpha;
                break;
        }
        _fadePercent = _tdFade.g_percentComplete;
    }

    /// <summary>
    /// Reports fade-in progress directly and fade-out progress inverted, and returns 0 in every
    /// other state.
    /// </summary>
    public static float FadePercent {
        get {
            switch (_fade) {
                case LoadStatus.FadeIn:
                    return _fadePercent;
                case LoadStatus.FadeOut:
                    return 1.0f - _fadePercent;
            }
            return 0.0f;
        }
    }


}
