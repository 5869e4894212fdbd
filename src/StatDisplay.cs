using UnityEngine;

/// <summary>
/// Shows one game statistic. The overall view can tint it with the colour of the character who
/// holds the best value.
/// </summary>
public class StatDisplay : MonoBehaviour 
{
    public UILabel _stat;
    public UISprite _bkg;
    public GameStatType _statType;
    public GSTSort _statSort;
    Color _initCol;
	// Use this for initialization
	void Awake()
	{
	    // Sort 0 captures the base colour here; it is restored whenever no character is best.
	    if((int)_statSort == 0)
        {
            InitColor();
        }
	}
	
    void OnEnable()
    {
        Refresh();
        // Refreshes once on enable and again each time user data reloads. -1 requests the overall
        // value.
        UserData.OnDataLoaded += Refresh;
    }

    void OnDisable()
    {
        UserData.OnDataLoaded -= Refresh;
    }

    void Refresh()
    {
        Refresh(-1);
    }

    public void InitColor()
    {
        _initCol = _bkg.color;
    }

    public void Refresh(int dragonNum)
    {
        string text;
        switch(_statType)
        {
            case GameStatType.BulletHit:
                int bulletFired = UserData.GetGameStat(_statSort, GameStatType.BulletFired, dragonNum);
                float bulletHit = UserData.GetGameStat(_statSort, GameStatType.BulletHit, dragonNum);

                // Guards against zero shots fired. For example, 30 hits from 120 fired shows
                // "25%".
                if(bulletFired > 0)
                     text = string.Format("{0}%", (bulletHit / bulletFired * 100f).ToString("0.#"));               
                else
                    text = "0%";


                break;
            case GameStatType.GameTime:
                text = GetTimeText(UserData.GetGameStat(_statSort, _statType, dragonNum));
                break;
            default:
                text = UserData.GetGameStat(_statSort, _statType, dragonNum).ToString();
                break;
        }

        // Only the overall view of sort 0 recolours by best character; per-character views are
        // coloured by their caller.
        if((int)_statSort == 0 && dragonNum == -1)
        {
            UpdateColors(UserData.GetBestDragonByStat(_statType));
        }

        _stat.text = text;
    }

    /// <summary>
    /// A negative index restores the captured base colour for both background and text.
    /// </summary>
    public void UpdateColors(int dragonNum)
    {
         if(dragonNum >= 0)
        {
            Color col = FamiliarHolder.GetDragonColor(dragonNum);
            _bkg.color = FamiliarHolder.GetDragonColor(dragonNum);
            MidevikValues.ApplyTextColor(_stat, col);
        }
        else
        {
            _bkg.color = _initCol;
            MidevikValues.ApplyTextColor(_stat, _initCol);
        }
    }

    /// <summary>
    /// For a value of 150, sort 0 gives "2h 30m" and other sorts give "2.5h". Values below 60, such
    /// as 45, give "45m".
    /// </summary>
    string GetTimeText(int time)
    {
        int secs = time;
        int hours = Mathf.FloorToInt(secs / 60f);
        if((int)_statSort == 0 && hours > 0)
        {
            secs = secs % 60;
            return string.Format("{0}h {1}m", hours, secs);
        }

        
        if (hours > 0)
        {
            return string.Format("{0}h", (secs / 60f).ToString("#.#"));
        }
        else
            return string.Format("{0}m", secs);
    }
}
