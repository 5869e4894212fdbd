/*
 * Sums the sibling Hitable_Obj's damage per PopTextType and shows one pop text per type after a
 * short delay, so quick successive hits merge into one number. Each hit adds to its type's total,
 * records the latest position and calls StartDelay on that type's timer. The timer's callback pops
 * the total and zeroes it, and destruction flushes every type at once.
 */
using UnityEngine;

[RequireComponent(typeof(Hitable_Obj))]
public class HitableObjDamagePopup : MonoBehaviour {
	private const float DAMAGE_SHOW_DELAY = 0.0525f;

	/// <summary>
	/// Arrays are indexed by (int)PopTextType, which requires the enum values to run from 0 to the
	/// name count minus one.
	/// </summary>
	private static readonly int POPTEXTAMOUNT = System.Enum.GetNames(typeof(PopTextType)).Length;

	//process plus and minus pops first
	private static readonly int[] DAMAGE_INDICES = new int[] {
		(int)PopTextType.Damage,
		(int)PopTextType.Critical,
		(int)PopTextType.Poison,
		(int)PopTextType.Lethal,
		(int)PopTextType.Amplified
	};

	private int[] _totalDamageTypes;
	private Vector3[] _lastPos;

	private TimeDelayPlayer[] _tdShowDmg;

	private void Awake(){
		_totalDamageTypes = new int[POPTEXTAMOUNT];
		_lastPos = new Vector3[POPTEXTAMOUNT];
		
		_tdShowDmg = new TimeDelayPlayer[POPTEXTAMOUNT];

		int i;
		// Only the five types in DAMAGE_INDICES get a timer; the other slots stay null.
		for(i=0;i<DAMAGE_INDICES.Length;i++){
			_tdShowDmg[DAMAGE_INDICES[i]] = GetNewTD(DAMAGE_INDICES[i]);
		}

		Hitable_Obj hitObj = GetComponent<Hitable_Obj>();
		hitObj.OnObjectDamaged		+= OnObjectDamaged;
		hitObj.OnObjectDamagedDead	+= OnObjectDamagedDead;
		hitObj.OnObjectDestroyed	+= ObjDestroyed;
	}
	private void OnDestroy(){
		Hitable_Obj hitObj = GetComponent<Hitable_Obj>();
		hitObj.OnObjectDamaged		-= OnObjectDamaged;
		hitObj.OnObjectDamagedDead	-= OnObjectDamagedDead;
		hitObj.OnObjectDestroyed	-= ObjDestroyed;
	}

	private void OnObjectDamaged(int dmg, Vector3 pos, PopTextType pType){
		int tIndex = (int)pType;
		_totalDamageTypes[tIndex] += dmg;
		_lastPos[tIndex] = pos;
		
		_tdShowDmg[tIndex].StartDelay(DAMAGE_SHOW_DELAY);
	}
	private void OnObjectDamagedDead(int dmg, Vector3 pos, PopTextType pType){
		// Damage taken after death only joins a pop that is still pending for that type.
		if(_tdShowDmg[(int) pType].g_isRunning){
			OnObjectDamaged(dmg,pos,pType);
		}
	}
	private void ObjDestroyed(){
		int i;
		for(i=0;i<_totalDamageTypes.Length;i++){
			DelayComplete(i);
		}
	}

	private void DelayComplete(int index){
		// Zero totals show nothing. For example, hits of 5 and 7 Critical within the delay pop a
		// single "12".
		if(_totalDamageTypes[index] > 0){
			PopTextMgr.PopText(_totalDamageTypes[index].ToString(),_lastPos[index],(PopTextType)index);


			_totalDamageTypes[index] = 0;
		}
	}

	private TimeDelayPlayer GetNewTD(int index){
		return TimerManager.AddTimerCallBack<TimeDelayPlayer>(() =>{
			DelayComplete(index);
		},gameObject);
	}
}
