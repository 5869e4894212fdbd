using UnityEngine;

public class DropDisplayContainer : MonoBehaviour
{
    public DropDisplay _dropDisplay;
    public Spell[] _spells;
	// Use this for initialization
	void Start () {
        DropDisplay[] drop = GetComponentsInChildren<DropDisplay>();
        InitObjects(drop);
    }

    /// <summary>
    /// Pairs spells with child displays by index. There must be at least as many child DropDisplays
    /// as _spells, or the indexing throws.
    /// </summary>
    void InitObjects(DropDisplay[] display)
    {
        int num = _spells.Length;

        for (int i = 0; i < num; i++)
        {
            display[i].Init(_spells[i]);

        }
    }
}
