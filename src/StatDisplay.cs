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
	    // The Best sort captures the base colour here; it is restored whenever no character is best.
	    if(_statSort == GSTSort.Best)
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
        string statText;
        switch(_statType)
        {
            case GameStatType.BulletHit:
                int bulletFired = UserData.GetGameStat(_statSort, GameStatType.BulletFired, dragonNum);
                float bulletHit = UserData.GetGameStat(_statSort, GameStatType.BulletHit, dragonNum);

                // Guards against zero shots fired. For example, 30 hits from 120 fired shows
                // "25%".
                if(bulletFired > 0)
                     statText = string.Format("{0}%", (bulletHit / bulletFired * 100f).ToString("0.#"));               
                else
                    statText = "0%";


                break;
            case GameStatType.GameTime:
                statText = GetTimeText(UserData.GetGameStat(_statSort, _statType, dragonNum));
                break;
            default:
                statText = UserData.GetGameStat(_statSort, _statType, dragonNum).ToString();
                break;
        }

        // Only the overall view of the Best sort recolours by best character; per-character views are
        // coloured by their caller.
        if(_statSort == GSTSort.Best && dragonNum == -1)
        {
            UpdateColors(UserData.GetBestDragonByStat(_statType));
        }

        _stat.text = statText;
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
    /// For a value of 150, the Best sort gives "2h 30m" and other sorts give "2.5h". Values below 60, such
    /// as 45, give "45m".
    /// </summary>
    string GetTimeText(int time)
    {
        int minutes = time;
        int hours = Mathf.FloorToInt(minutes / 60f);
        if(_statSort == GSTSort.Best && hours > 0)
        {
            minutes = minutes % 60;
            return string.Format("{0}h {1}m", hours, minutes);
        }

        
        if (hours > 0)
        {
            return string.Format("{0}h", (minutes / 60f).ToString("#.#"));
        }
        else
            return string.Format("{0}m", minutes);
    }
}
