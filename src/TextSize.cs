/*
 * Measures the width of a string by rendering characters one at a time in a TextMesh and caching
 * each character's bounds width in a Hashtable. The constructor seeds the cache with 'a' and with
 * space. A width is the plain sum of the cached per-character widths. Both measuring paths put the
 * mesh's original text back afterwards.
 */
using UnityEngine;
using System.Collections;

public class TextSize
{
    System.Collections.Hashtable dict;
    TextMesh textMesh;
    Renderer renderer;

    public TextSize(TextMesh tm)
    {
        textMesh = tm;
        renderer = tm.GetComponent<Renderer>();
        dict = new System.Collections.Hashtable();
        getSpace();
    }

    void getSpace()
    {
        string temp = textMesh.text;
        textMesh.text = "a";
        float aLength = renderer.bounds.size.x;
        textMesh.text = "a a";
        // Space is measured as the gap inside "a a"; for example, if "a a" is 3.0 wide and 'a' is
        // 1.0, the space is 1.0.
        float spaceLength = (renderer.bounds.size.x - 2 * aLength);
        MonoBehaviour.print("char< > " + spaceLength);
        dict.Add(' ', spaceLength);
        dict.Add('a', aLength);
        textMesh.text = temp;
    }

    public float GetTextWidth(string s)
    {
        char[] c = s.ToCharArray();
        float lengthin = 0;
        char temp;
        string tempS = textMesh.text;
		
		for (int i = 0; i < c.Length; i++)
		{
			temp = c[i];
            if (dict.ContainsKey(temp))
                lengthin += (float)dict[temp];
            else
            {
                // A character not yet cached is measured once by rendering it alone, and the
                // result is stored.
                textMesh.text = "" + temp;
                float lengthOut = renderer.bounds.size.x;
                dict.Add(temp, lengthOut);
                lengthin += lengthOut;
            }
        }
        textMesh.text = tempS;
        return lengthin;
    }

    public float width
    {
        get
        {
            return GetTextWidth(textMesh.text);
        }
    }
    public float height
    {
        get
        {
            // Height comes from the renderer bounds of the current text, not from per-character
            // values.
            return renderer.bounds.size.y;
        }
    }
}
