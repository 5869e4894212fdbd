/*
 * Drives one Animation clip in both directions from game events. Outside the tutorial, it plays
 * the clip backward when the level fade completes and forward on player death. In the tutorial, it
 * plays backward once the chosen step is reached. A zero-delay timer from Start first snaps the
 * object to the clip's last frame, so the backward play begins from that pose. After each play, a
 * second timer set to the clip length stops the animation and restores renderer-based culling.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationOnPlayerDeath : MonoBehaviour 
{
    public bool _playReverseOnStart = true;
    public bool _playOnDeath = true;

    public TutorialStep _playOnTutorialStep;

    Animation _anim;
    bool _isTutorial;

    bool _animationPlayed;
    TimeDelay _td;
    TimeDelay _tdStopAnimDelay;
    void Awake()
    {
        _anim = GetComponent<Animation>();
        // Any saved tutorial value other than Complete counts as tutorial mode.
        _isTutorial = UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Tutorial) != (int)TutorialStep.Complete;
        _td = TimerManager.AddTimerCallBack<TimeDelay>(OnDelayReverseAnim, gameObject);
        _tdStopAnimDelay = TimerManager.AddTimerCallBack<TimeDelay>(StopAnimationCulling, gameObject);

        if(!_isTutorial)
        {
            if (_playOnDeath)
            {
                Messenger.AddListener(Messages.PLAYER_DEATH, HideDisplay);
            }

            if (_playReverseOnStart)
            {
                Messenger.AddListener(Messages.LEVEL_FADE_COMPLETE, PlayAnimation);
            }
        }
        else
        {
            // A step of None disables the tutorial trigger.
            if (_playOnTutorialStep != TutorialStep.None)
                Tutorial_Game.TutorialStepChanged += OnTutorialStep;
        }
    }

    void OnDestroy()
    {
        if (!_isTutorial)
        {
            if (_playOnDeath)
            {
                Messenger.RemoveListener(Messages.PLAYER_DEATH, HideDisplay);
            }

            if (_playReverseOnStart)
            {
                Messenger.RemoveListener(Messages.LEVEL_FADE_COMPLETE, PlayAnimation);
            }
        }
        else
        {
            if (_playOnTutorialStep != TutorialStep.None)
                Tutorial_Game.TutorialStepChanged -= OnTutorialStep;
        }
    }

    void Start()
    {
        if (_playReverseOnStart)
        {
            _td.StartDelay(0f);
        }
    }

    void OnTutorialStep(TutorialStep step)
    {
        // Uses >= rather than equality, so a later step still triggers if the exact step is
        // skipped; this relies on the order of the TutorialStep values. The flag limits this to
        // one play.
        if(step >= _playOnTutorialStep && !_animationPlayed)
        {
            PlayAnimation();
            _animationPlayed = true;
        }
    }

    void OnDelayReverseAnim()
    {
        // Puts the object in the clip's final pose without playing it, then stops it, so it rests
        // in the end state until PlayAnimation runs the clip backward.
        _anim.clip.SampleAnimation(_anim.gameObject, _anim[_anim.clip.name].length);
        _anim.Stop();
        _anim.cullingType = AnimationCullingType.BasedOnRenderers;
    }

    void PlayAnimation()
    {
        // AlwaysAnimate keeps the clip running while its renderers are off-screen;
        // StopAnimationCulling switches back after len seconds.
        _anim.cullingType = AnimationCullingType.AlwaysAnimate;
        float len = _anim[_anim.clip.name].length;
        _anim[_anim.clip.name].time = len;
        // Starting at time len with speed -1 runs the clip from its end back to its start.
        _anim[_anim.clip.name].speed = -1;
        _anim.Play();

        _tdStopAnimDelay.StartDelay(len);
    }

    void HideDisplay()
    {
        // Forward play only happens when the clip was first reversed in; with _playReverseOnStart
        // false, the death message is still subscribed but does nothing.
        if (_playReverseOnStart)
        {
            _anim.cullingType = AnimationCullingType.AlwaysAnimate;
            _anim[_anim.clip.name].time = 0f;
            _anim[_anim.clip.name].speed = 1f;
            _anim.Play();

            _tdStopAnimDelay.StartDelay(_anim[_anim.clip.name].length);
        }
    }

    void StopAnimationCulling()
    {
        _anim.cullingType = AnimationCullingType.BasedOnRenderers;
        _anim.Stop();
    }
}
