/*
 * Runs the player character: hits pass through Hit and ApplyDmg, which apply blast shield, armor,
 * evade, shield and flicker rules, and at death Dispose turns on the ragdoll and may arm a single
 * revive that Destroyed then uses, or else broadcasts the death messages. PlayerStart sets the
 * static Instance, loads the stat bonuses that the derived properties read and spawns the familiar
 * that g_gun and SpellActivate rely on. Spell input arrives from the controller through the
 * subscription made in AwakeMidevik. Touching a drop-layer object while alive hands the player to
 * that drop's PickUp, and AddCash and PickupItem raise events for listeners.
 */
using System;
using UnityEngine;

public class PlayerBehaviour : Hitable_Obj {
#region Fields/Properties
	/// <summary>
	/// Freeze subtracts this from RunSpeed only when freezing starts and adds it back only when it
	/// ends, so repeated calls don't stack.
	/// </summary>
	private const int FREEZE_SLOW = 50;
	/// <summary>
	/// Floor for non-poison damage after armor: 3 damage against armor 5 gives -2, which is raised
	/// to 1.
	/// </summary>
	private const int MIN_DAMAGE_RCV = 1;
	private const string PLAYER_NAME = "PlayerCB";
	private const string DODGE_MESSAGE = "Lucky!";
	private const string REVIVE_MESSAGE = "1UP";
	private static readonly Vector2 V_UP		= new Vector2(0, 1);

	private static PlayerBehaviour _instance = null;
	private static int _previousDragon = -1;
	public static PlayerBehaviour Instance
		{ get { return _instance; } }
	
	[SerializeField]
	public Transform _familiarPos		= null;
	[SerializeField]
	public Spell _playerShield			= null;
	
	private StatBonus _totalAttributes	= new StatBonus();
	private PlayerFamiliar _familiar	= null;

	public PlayerSpell _playerItem		= null;
	public PlayerController _controller	= null;
	
	private ReviveStatus _cheatedDeathStatus		= ReviveStatus.FirstLife;
	private PlayerInvincibleEffect _playerInvincibility	= null;
	public float _tempInvincibility					= 1.0f;
	
	private Rigidbody[] _ragdollParts					= null;
	private float _boneMass								= 5f;


	public override int g_maxHealth
	{
		get{ return base.g_maxHealth + _totalAttributes.GetStat(StatType.MaxHealth).Value; }
	}
	public override float StatusAffectPercent
	{
		get 
		{ 
			return base.StatusAffectPercent * (1 - (_totalAttributes.GetStat(StatType.StatusToughnessBonus).Value/100f));
		}
	}
	public PlayerFamiliar Familiar
	{
		get { return _familiar; }
	}
	public bool IsShooting
	{ get { return _controller.IsShooting; }}
	public StatBonus g_totalAttributes
		{ get { return _totalAttributes; }}
	public Gun_Abstract g_gun
		{ get { return _familiar.Gun; } } 
	public PlayerSpell g_playerItem
		{ get { return _playerItem; } }
	public PlayerInvincibleEffect g_shield
		{ get { return _playerInvincibility; } }
	public float TempInvincibility
		{ get { return _tempInvincibility + (_totalAttributes.GetStat(StatType.Flicker).Value/10f); } }
	public float ShieldInvincibilityTime
		{ get { return TempInvincibility + (_totalAttributes.GetStat(StatType.ShieldTimeBonus).Value/100f); } }

	public PlayerController playerController
	{
		get{ return _controller; }
	}
#endregion
	public delegate void PlayerPickupEvent( int qty, Vector3 pos );

	public event System.Action OnSaveStats;
	public event System.Action OnRevive;
	public event System.Action OnPlayerStart;
	public event System.Action<Drop_Spell, PickUpType> OnItemPickedUp;
	public event System.Action OnPowerShot;
	public event System.Action<PlayerFamiliar> OnFamiliarSet;
	public event PlayerPickupEvent OnCashPickedUp;

//=============================================
// Setup
//=============================================
	public static event System.Action OnPlayerInstanceSet;

//=============================================

	protected override void AwakeMidevik()
	{
		base.AwakeMidevik();
		_playerInvincibility = GetComponent<PlayerInvincibleEffect>();
		// The masses are set here, then RagDoll(false) makes every part kinematic with its
		// collider off, so physics doesn't move the body until death.
		_ragdollParts = GetComponentsInChildren<Rigidbody>();
		for(int i = 0; i < _ragdollParts.Length; ++i)
		{
			_ragdollParts[i].mass = _boneMass;
		}

		_controller = GetComponent<PlayerController>();
		_controller.OnSpellActivate += SpellActivate;
		RagDoll(false);
	}
	protected override void OnDestroyMidevik()
	{
		base.OnDestroyMidevik();
		// Unsubscribes from the controller, pairing with the subscription in AwakeMidevik.
		_controller.OnSpellActivate -= SpellActivate;
	}
	
	void OnTriggerEnter2D( Collider2D other )
	{
		// A dead player ignores drops.
		if( g_isAlive && other.gameObject.layer == LayerManager._lDrop )
		{
			other.gameObject.GetComponent<Drop>().PickUp( this );
		}
	}
	
	public void PlayerStart(Transform startPos)
	{
		// Instance stays null until PlayerStart runs, and OnPlayerInstanceSet fires before the
		// position and stats are applied.
		_instance = this;
		if( OnPlayerInstanceSet != null )
			OnPlayerInstanceSet();
		this.transform.position = startPos.position;
		this.transform.rotation = startPos.rotation;
		
		UserData.LoadTotalAttributes();
		// This swaps in the loaded StatBonus object, so bonuses added to the earlier one through
		// AddStatBonus don't carry over.
		_totalAttributes = UserData.TotalAttributes;
		// Cash is set rather than added, so each start begins at CoinStartBonus.
		UserData.Cash = _totalAttributes.GetStat( StatType.CoinStartBonus ).Value;

		// Below tutorial stage Tut_Pause_3 no familiar is spawned and _familiar stays null.
		if( UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Tutorial) >= (int)TutorialStep.Tut_Pause_3 )
		{
			int dragonNo = UserData.StartingDragon;
			// A locked starting dragon falls back to dragon 0, and that choice is written back to
			// StartingDragon.
			if( !UserData.CheckDragonUnlocked( dragonNo ) )
				dragonNo = 0;

			_familiar = Instantiate(UserData.GetFamiliar( dragonNo ).gameObject, _familiarPos.position, _familiarPos.rotation).GetComponent<PlayerFamiliar>();
			_familiar.transform.parent = _familiarPos;
			_familiar.SetFamiliarPlayer(this);
			_familiar.GetComponent<ComponentEnablerHitableObj>().Init( this );
			_previousDragon = dragonNo;
			UserData.StartingDragon = _previousDragon;
			_familiar.Gun.ApplyAttributes( _totalAttributes );
			_familiar.Gun.SaveBulletStats = true;

			if( OnFamiliarSet != null )
			{
				OnFamiliarSet( _familiar );
			}
			BulletFactory.SetMainBullet( _familiar.Gun.DefaultBullet );
		}
		
		if( OnPlayerStart != null )
			OnPlayerStart();

		// Each start restores the single revive chance.
		_cheatedDeathStatus = ReviveStatus.FirstLife;
		ResetHitable();
	}
	
	public void AddStatBonus( StatType stat, int value, int id)
	{
		_totalAttributes.AddItemAttribute(stat, value, 1, id);
	}
	
	public void ActivateShields(bool enable)
	{
		if(enable)
		{
			if(g_isAlive)
				_playerInvincibility.ActivateShields(_totalAttributes.GetStat( StatType.ShieldHealth ).Value, (_totalAttributes.GetStat( StatType.FireShields ).Value > 0 ) );
		}
		else
		{
			_playerInvincibility.CloseShields();
		}
	}
	
	public override void Freeze(bool freeze)
	{
		if( freeze && !IsFrozen )
		{
			_totalAttributes.AddItemAttribute( StatType.RunSpeed, -FREEZE_SLOW );
		}
		else if( !freeze && IsFrozen )
		{
			_totalAttributes.AddItemAttribute( StatType.RunSpeed, FREEZE_SLOW );
		}
		
		base.Freeze(freeze);
	}
	
	public override void Hit( Bullet bullet, Vector2 pos )
	{
		// Passive and zero-damage bullets do nothing. With BlastShield 20, a 50-damage bullet
		// deals (int)(50 * 0.8) = 40, and the cast truncates fractions.
		if( !bullet.IsPassive && bullet.g_bulletDamage > 0 )
		{
			PopTextType type = PopTextType.Damage;
			float blastShield = _totalAttributes.GetStat( StatType.BlastShield ).Value;
			Damage( (int)(bullet.g_bulletDamage * (1-(blastShield / 100f))), pos, type);
		}
	}
	
	protected override void ApplyDmg( int dmg, Vector3 pos, PopTextType pType)
	{
		if( g_isAlive && dmg > 0)
		{
			// Poison skips armor, evade and shields and starts no flicker, while a bubble shield
			// blocks every other type.
			if( !_playerInvincibility.IsFlickering )
			{	
				if(pType == PopTextType.Poison)
				{
					base.ApplyDmg(dmg, pos, pType);
				}
				else if( !HasBubbleShield )
				{
					dmg -= _totalAttributes.GetStat( StatType.Armor ).Value;
					if(dmg < MIN_DAMAGE_RCV)
						dmg = MIN_DAMAGE_RCV;
					
					if(!_playerInvincibility.HasShield)
					{
						// Random.Range(0, 999) returns 0 to 998, so Evade 100 dodges 100 times in
						// 999, about 10%.
						if(_totalAttributes.GetStat( StatType.Evade ).Value > UnityEngine.Random.Range(0, 999))
						{
							PopTextMgr.PopText( DODGE_MESSAGE, (Vector2)ObjectCenter + V_UP, PopTextType.Evade);
						}
						else
						{
							base.ApplyDmg(dmg, pos, pType);
							if(g_isAlive)
								UseItemCustomTime(_playerShield, null, TempInvincibility + (_totalAttributes.GetStat(StatType.ShieldTimeBonus).Value/100f));
						}
					}
					else
					{
						_playerInvincibility.HitShield();
					}
					// Flicker follows a dodge, a shield hit or taken damage, and while
					// IsFlickering is set, ApplyDmg ignores further hits.
					if(g_isAlive)
						_playerInvincibility.ActivateFlicker(TempInvincibility);
				}
			}
		}
	}
	
	public override void ResetHitable()
	{
		// A player who has already been revived gets a fixed 3-second flicker on reset.
		if(_cheatedDeathStatus == ReviveStatus.Revived) // Used Revive
		{
			_playerInvincibility.ActivateFlicker(3.0f);
		}
		
		base.ResetHitable();
		RagDoll(false);
	}
	protected override void Dispose()
	{
		base.Dispose();
		if(_playerInvincibility.HasShield)
			_playerInvincibility.CloseShields();
		RagDoll(true);
		
		// The revive is armed only on the first life and only if OnRevive has a listener.
		// Random.Range(0, 99) returns 0 to 98, so Revive 50 succeeds 50 times in 99. When the
		// revive is armed, OnSaveStats is not raised.
		if(_cheatedDeathStatus == ReviveStatus.FirstLife && _totalAttributes.GetStat(StatType.Revive).Value > UnityEngine.Random.Range(0, 99) && OnRevive != null) // 1 UP Token
		{
			// Attempt to save
			_cheatedDeathStatus = ReviveStatus.Revive;
		}
		else if( OnSaveStats != null )
		{
			OnSaveStats();
		}
	}
	protected override void Destroyed()
	{
		// Here the armed revive is used up: Revived blocks any further roll in Dispose, and a
		// later ResetHitable gives the long flicker.
		if(_cheatedDeathStatus == ReviveStatus.Revive) // 1UP Token
		{
			_cheatedDeathStatus = ReviveStatus.Revived;// Used Revive
			Status.CancelAllAffects();
			PopTextMgr.PopText( REVIVE_MESSAGE, ObjectCenter + new Vector3( 0, ObjWidth ), PopTextType.Revive);
			// Dispose armed the revive only when OnRevive had a listener.
			OnRevive();
		}
		else
		{
			Messenger.Broadcast( Messages.PLAYER_PRE_DEATH );
			Messenger.Broadcast( Messages.PLAYER_DEATH );
		}
	}
	#region Controller Events
	private enum ReviveStatus
	{
		FirstLife,
		Revive,
		Revived
	}
	#endregion

	#region Familair/Gun Events
	private void SpellActivate()
	{		
		// The familiar spell fires only while it is deactivated, so pressing again while it is
		// active does nothing.
		if( g_isAlive && _familiar != null && _familiar.Spell.Deactivated )
		{
			_familiar.Spell.Use( this, (Vector2)g_gun.transform.position, _controller.CursorPos, _totalAttributes );
			if(OnPowerShot != null)
				OnPowerShot();
		}
	}
	#endregion
	
	#region Ragdoll
	private void RagDoll(bool enable)
	{
		for(int i = 0; i < _ragdollParts.Length; ++i)
		{
			// When enabled, colliders switch on and the parts become non-kinematic, so the body
			// falls under physics; disabling reverses this.
			_ragdollParts[i].GetComponent<Collider>().enabled = enable;
			_ragdollParts[i].isKinematic = !enable;
		}
	}
	#endregion
	#region Drops
	public void AddCash(int amnt)
	{
		if( OnCashPickedUp != null )
		{
			// Listeners get the amount and the player's center before Cash changes.
			OnCashPickedUp( amnt, ObjectCenter );
		}
		UserData.Cash += amnt;
	}
	public void PickupItem(Drop_Spell spell, PickUpType itemtype)
	{
		if(OnItemPickedUp != null)
			OnItemPickedUp(spell, itemtype);
	}
	#endregion
	
#region Familiar Events
	public void UseSpell(Spell item, Vector3 spawnPos)
	{
		// The item slot is switched to the given spell first, and Use then aims it at the
		// controller's cursor from spawnPos.
		_playerItem.ChangeSpell(item, true);
		_playerItem.Use(this, spawnPos, _controller.CursorPos, _totalAttributes);
	}
	public void UseItemCustomTime(Spell item, Action callback, float time)
	{
		_playerItem.ChangeSpell(item, true);
		// Unlike UseSpell, this spawns at the player's own position and passes the duration and
		// callback to the spell.
		_playerItem.UseCustomTime(this, this.transform.position, _controller.CursorPos, _totalAttributes, callback, time);
	}
#endregion
}
