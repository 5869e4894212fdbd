/*
 * Keeps one shared pop-text manager alive across scenes. Init spawns it from the PopTextManager
 * resource, pools each configured prefab under it and files the prefabs by type. PopText needs
 * Init to have run first, and then places a pooled copy.
 */
using System;
using UnityEngine;

public class PopTextMgr : MonoBehaviour {
    public Camera _cam;
    public PopStats[] _popStats;
    private static TextPopNewBS[] _textPopsOrdered;
    private static Transform _transform;
    private static Camera _popTextCam;
    private static PopTextMgr _instance;

    public static void Init() {
        if (_instance == null) {
            _instance = (Instantiate(Resources.Load("PopTextManager")) as GameObject).GetComponent<PopTextMgr>();
            // One slot per enum name, indexed by the cast type; a type listed twice keeps its
            // later prefab.
            _textPopsOrdered = new TextPopNewBS[Enum.GetNames(typeof (PopTextType)).Length];
            _transform = _instance.GetComponent<Transform>();
            _popTextCam = _instance._cam;
            DontDestroyOnLoad(_instance.gameObject);
            for (int i = 0; i < _instance._popStats.Length; ++i) {
                if (_instance._popStats[i].TextPop != null) {
                    GameObjectFactory.InitPooledObjects(_instance._popStats[i].TextPop.gameObject, _instance._popStats[i].InitCount, _transform);
                }
                _textPopsOrdered[(int) _instance._popStats[i].PopType] = _instance._popStats[i].TextPop;
            }
        }
    }

    public static void PopText(string msg, Vector3 pos, PopTextType type) {
        if (_textPopsOrdered == null) {
            Debug.LogError("hey");    
        }
        if (_textPopsOrdered[(int) type] == null) {
            Debug.LogError(type);    
        }

        // The world point goes to screen space through the main camera, then back to world space
        // through the pop-text camera, so the text lands over the target.
        GameObjectFactory.GetObjectInstance(_textPopsOrdered[(int) type].gameObject, _transform)
            .GetComponent<TextPopNewBS>()
            .PopMessage(msg, _popTextCam.ScreenToWorldPoint(GameCamera.Instance.MainCam.WorldToScreenPoint(pos)), _transform);
    }

    public static Transform Transform_ {
        get { return _transform; }
    }
}
