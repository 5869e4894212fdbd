/*
 * Pressing U starts a delay of 1, and each completion starts it again, so from then on it repeats.
 */
using UnityEngine;

public class TestDelay : MonoBehaviour
{
	TimeDelayPlayer _delay;

	void Awake()
	{
		_delay = TimerManager.AddTimerCallBack<TimeDelayPlayer>(delegate{ DelayComplete(); }, gameObject);
	}

	void Update()
	{
        if (Input.GetKeyDown(KeyCode.U))
			_delay.StartDelay(1);
	}

	void DelayComplete()
	{
		_delay.StartDelay(1);
		_delay.enabled = true;
	}
}
