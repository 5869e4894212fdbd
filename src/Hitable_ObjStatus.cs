/*
 * Tracks the status affectors currently applied to one object, grouped in one list per
 * StatusEffect value. Affect and StopAffect add and remove entries and raise events for listeners.
 * Refresh and CancelAllAffects act on the stored affectors themselves. Queries report whether any
 * affector is present or active.
 */
using System;
using System.Collections.Generic;

public class Hitable_ObjStatus
{
    /// <summary>
    /// Indexing by (int)StatusEffect needs every enum value to lie from 0 to this count minus one.
    /// </summary>
    public static readonly int NUM_STATUSES = Enum.GetNames(typeof(StatusEffect)).Length;

    public event Action<StatusAffector> OnStatusActivated;
    /// <summary>
    /// The bool is true when no affector of that effect is still active after the removal.
    /// </summary>
    public event Action<StatusAffector, bool> OnStatusComplete;
    public event Action<StatusAffector> OnStatusRefresh;

    List<StatusAffector>[] _statuses;

    public Hitable_ObjStatus()
    {
        _statuses = new List<StatusAffector>[NUM_STATUSES];

        for (int i = 0; i < NUM_STATUSES; i++)
            _statuses[i] = new List<StatusAffector>();
    }

    #region ClassAPI
    public void CancelAllAffects()
    {
        for (int id = 0; id < _statuses.Length; id++)
        {
            for(int i=0; i< _statuses[id].Count; i++)
                _statuses[id][i].CancelAffect();

            // The loop only ends once each Complete call leaves the list shorter; the CancelAffect
            // pass above runs on every entry first.
            while (_statuses[id].Count > 0)
                _statuses[id][0].Complete();
        }
    }

    public void Affect(StatusAffector affect)
    {
        _statuses[(int)affect.StatusEffect].Add(affect);

        if (OnStatusActivated != null)
            OnStatusActivated(affect);
    }

    public void Refresh(StatusEffect effect)
    {
        // The count is read once before the loop, so affectors added during a refresh are not
        // refreshed in this call.
        for (int i = (int)effect, c = _statuses[i].Count, j = 0; j < c; j++)
        {
            _statuses[i][j].Refresh();

            if (OnStatusRefresh != null)
                OnStatusRefresh(_statuses[i][j]);
        }
    }

    public void StopAffect(StatusAffector affect)
    {
        _statuses[(int)affect.StatusEffect].Remove(affect);

        if (OnStatusComplete != null)
            OnStatusComplete(affect, !CheckStatusActive(affect.StatusEffect));
    }

    public bool CheckStatusActive(StatusEffect effect)
    {
        for (int i = (int)effect, c = _statuses[i].Count, j = 0; j < c; j++)
        {
            if (_statuses[i][j].IsActive)
                return true;
        }

        return false;
    }

    /// <summary>
    /// True if any affector is stored, whether or not it is active.
    /// </summary>
    public bool IsAffected()
    {
        for (int id = 0; id < _statuses.Length; id++)
        {
            if (_statuses[id].Count > 0)
                return true;
        }

        return false;
    }

    public StatusAffector GetStatus(StatusEffect effect)
    {
        // The effect must have at least one affector, since indexing an empty list throws.
        return _statuses[(int)effect][0];
    }
    #endregion
}
