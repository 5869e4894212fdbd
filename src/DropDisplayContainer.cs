/*
 * Pairs each configured spell with the DropDisplay child at the same index and initialises it at
 * Start.
 */
using UnityEngine;

public class DropDisplayContainer : MonoBehaviour
{
    public DropDisplay _dropDisplay;
    public Spell[] _spells;
	// Use this for initialization
	void Start () {
        DropDisplay[] displays = GetComponentsInChildren<DropDisplay>();
        InitObjects(displays);
    }

    void InitObjects(DropDisplay[] display)
    {
        int spellCount = _spells.Length;

        // The loop runs over the spell count, so there must be at least as many child displays as
        // spells; extra displays stay uninitialised.
        for (int i = 0; i < spellCount; i++)
        {
            display[i].Init(_spells[i]);

        }
    }
}
