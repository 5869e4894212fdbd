/*
 * Runs the shooting part of the tutorial in two waves. All shoot and spell enemies start inactive,
 * the first target appears after _initDelay, and each disposed shoot enemy is counted. When the
 * count reaches the number of shoot enemies, the spell targets appear after _initSpellDelay and
 * step Tut_Spell_5 is requested. Killing every spell enemy then requests Complete.
 */
using UnityEngine;

public class Tutorial_Shoot : MonoBehaviour
{
    public Hitable_Obj _initTarget;
    public Hitable_Obj[] _shootEnemies;
    public Hitable_Obj[] _initSpellTarget;
    public Hitable_Obj[] _spellEnemies;

    int _numEnemies;
    int _enemiesKilled;

    TimeDelayPlayer _initTD;
    TimeDelayPlayer _initTDSpells;
	
    public float _initDelay=3;
    public float _initSpellDelay = 1;

    public static event System.Action<TutorialStep, float> OnTutorialStep;

	// Use this for initialization
	void Awake () {
        _initTD = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);
        _initTDSpells = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDSpellsComplete, gameObject);

        for (int s = 0; s < _shootEnemies.Length; s++)
        {
            _shootEnemies[s].OnObjectDisposed += OnEnemyKilled;
            _shootEnemies[s].gameObject.SetActive(false);
        }

        for (int s = 0; s < _spellEnemies.Length; s++)
        {
            _spellEnemies[s].OnObjectDisposed += OnEnemySpellKilled;
            _spellEnemies[s].gameObject.SetActive(false);
        }

        
	}

    void OnDestroy()
    {
        for (int s = 0; s < _shootEnemies.Length; s++)
        {
            _shootEnemies[s].OnObjectDisposed -= OnEnemyKilled;
        }

        for (int s = 0; s < _spellEnemies.Length; s++)
        {
            _spellEnemies[s].OnObjectDisposed -= OnEnemySpellKilled;
        }

        
    }
	
    void Start()
    {
        _enemiesKilled = 0;
        // This is the target for the shoot wave; it is replaced by the spell enemy count once the
        // wave ends.
        _numEnemies = _shootEnemies.Length;

        _initTD.StartDelay(_initDelay);
        
    }

    void TDComplete()
    {
        _initTarget.gameObject.SetActive(true);
        _initTarget.ResetHitable();
    }


    void TDSpellsComplete()
    {
        for (int s = 0; s < _initSpellTarget.Length; s++)
        {
            _initSpellTarget[s].gameObject.SetActive(true);
            _initSpellTarget[s].ResetHitable();
        }
    }

    void OnEnemyKilled()
    {
        _enemiesKilled++;
        // With 3 shoot enemies, the third disposal starts the spell wave.
        if(_enemiesKilled >= _numEnemies)
        {
            // The counter is reset before the total is switched, so spell kills count from zero.
            _enemiesKilled =0 ;
            _numEnemies = _spellEnemies.Length;

            _initTDSpells.StartDelay(_initSpellDelay);

            if(OnTutorialStep != null)
            {
                OnTutorialStep(TutorialStep.Tut_Spell_5, 0f);
            }
        }
    }

    void OnEnemySpellKilled()
    {
        _enemiesKilled++;
        // The counter is not reset here, so each later spell enemy disposal requests Complete
        // again.
        if (_enemiesKilled >= _numEnemies)
        {
            if (OnTutorialStep != null)
            {
                OnTutorialStep(TutorialStep.Complete, 0f);
            }
        }
    }
}
