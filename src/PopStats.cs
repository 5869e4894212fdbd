/*
 * Serializable settings for one pop-text kind: the type it serves, its prefab, and how many copies
 * PopTextMgr pools at start.
 */
using System;
using UnityEngine;

[Serializable]
public class PopStats {
    public TextPopNewBS _textPop;
    public PopTextType _type;
    public int _initCount = 2;

    public PopTextType PopType {
        get { return _type; }
    }

    public TextPopNewBS TextPop {
        get { return _textPop; }
        set { _textPop = value; }
    }

    public int InitCount {
        get { return _initCount; }
    }
}
