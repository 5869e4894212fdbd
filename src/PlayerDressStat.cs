/*
 * Hides the object at Start and shows it when a StatBonus change arrives carrying its _statID. In
 * the normal mode it applies _activate once and unsubscribes. With _reverseActiveOnZero it keeps
 * listening and is shown only while the stat is nonzero.
 */
using UnityEngine;

public class PlayerDressStat : MonoBehaviour
{
	public StatType _stat;
	public int _statID;
	public bool _reverseActiveOnZero;
	public bool _activate = true;
	private bool _added;
	private bool _activatable;

	private void Start()
	{
		Renderer render = GetComponent<Renderer>();
		// Objects with no Renderer, or with an enabled one, take part; those with a disabled
		// renderer stay hidden and never subscribe.
		_activatable = render==null || render.enabled;
		if(_activatable)
		{
			StatBonus.AddStatChangeListener(_stat, OnGetStat);
		}
		gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		if(_activatable)
		{
			// The one-shot mode has already unsubscribed once it triggered, so only the remaining
			// cases unsubscribe here.
			if(!_added || _reverseActiveOnZero)
			{
				StatBonus.RemoveStatChangeListener(_stat, OnGetStat);
			}
		}

	}

	private void OnGetStat(int stat, int id)
	{
		if(id == _statID)
		{
			_added = true;
			if(!_reverseActiveOnZero)
			{
				gameObject.SetActive(_activate);
				StatBonus.RemoveStatChangeListener(_stat, OnGetStat);
			}
			else
			{
				gameObject.SetActive(stat!=0);
			}
		}
	}
}
