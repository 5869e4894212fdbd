/*
 * Keeps a growing list of TextMesh copies of a template, stacked by _offset, and writes each added
 * text into the first empty one. Init must run before the other methods, because it builds the
 * list from the template plus _startTexts copies and records the template's colour. ClearText
 * empties every entry and restores that colour so the entries can be reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextDescription : MonoBehaviour
{
    public TextMesh _pTextMesh;
    public int _maxChars = 10;
    public int _startTexts = 5;
    public Vector3 _offset;

    private List<TextMesh> _texts;
    private Color _initColor;

    public void Init()
    {
        if (_texts == null)
        {
            _texts = new List<TextMesh>();
            _texts.Add(_pTextMesh);
            _initColor = _pTextMesh.GetComponent<Renderer>().material.color;
            for (int i = 0; i < _startTexts; i++)
                CreateTextMesh();
        }
    }

    public void AddText(string text)
    {
        GetEmptyTextMesh().text = text;
    }
    public void AddText(string text, Color color)
    {
        TextMesh tm = GetEmptyTextMesh();
        tm.GetComponent<Renderer>().material.color = color;
        tm.text = text;
    }

    public void ClearText()
    {
        for (int i = 0; i < _texts.Count; i++)
		{
			_texts[i].GetComponent<Renderer>().material.color = _initColor;
			_texts[i].text = string.Empty;
		}
    }

    TextMesh GetEmptyTextMesh()
    {
        int i = 0;
        // Scans for the first mesh with empty text. If every mesh is filled, i equals Count and
        // the new mesh is appended at exactly that index.
        for (; i < _texts.Count && _texts[i].text != string.Empty; i++) ;
        if (i == _texts.Count)
            CreateTextMesh();
        return _texts[i];
    }

    void CreateTextMesh()
    {
        // Each copy is placed at the template position plus _offset times the current count; for
        // example, index 3 sits three offsets away.
        TextMesh tm = Instantiate<TextMesh>(_pTextMesh, _pTextMesh.transform.position + _offset * _texts.Count, Quaternion.identity);
        tm.transform.parent = _pTextMesh.transform.parent;
        tm.transform.localScale = _pTextMesh.transform.localScale;

        _texts.Add(tm);
    }
}
