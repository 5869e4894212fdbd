/*
 * Supplies the two salt strings LBManager appends before hashing: Options for passwords and
 * GetData for score submissions.
 */
using UnityEngine;

public class LBOptions : MonoBehaviour {

    /// <summary>
    /// Public fields are serialized by Unity, so the prefab's values replace these defaults.
    /// </summary>
    public string _optionsW = "OPTIONS_SALT_PLACEHOLDER";
    public string _getW = "DATA_SALT_PLACEHOLDER";

    private static LBOptions _instance;
	public static string Options 
	{
        get
        {
            if (_instance == null)
            {
                // On first access to either property, the component is taken from the LBOptions
                // prefab in Resources and cached for both properties.
                _instance = (Resources.Load("LBOptions") as GameObject).GetComponent<LBOptions>();
                DontDestroyOnLoad(_instance.gameObject);
            }

            if (_instance != null)
            {
                return _instance._optionsW;
            }


            return string.Empty;
        }
	}

	public static string GetData 
	{
		get
		{
            if (_instance == null)
            {
                _instance = (Resources.Load("LBOptions") as GameObject).GetComponent<LBOptions>();
                DontDestroyOnLoad(_instance.gameObject);
            }

            if (_instance != null)
            {
                return _instance._getW;
            }

			return string.Empty;
		}
	}
}
