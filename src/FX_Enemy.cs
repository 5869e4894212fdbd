/*
 * Turns the sibling Abstract_Enemy's events into particles and sounds for spawning, exploding,
 * landing and dying. Awake subscribes a handler only when its effect or sound is configured, and
 * OnDestroy repeats the same tests to remove what was added. The death clip's source is remembered
 * so the destroyed event can stop it, and OnEnable clears that flag on each activation.
 */
using UnityEngine;

[RequireComponent(typeof(Abstract_Enemy))]
public class FX_Enemy : MonoBehaviour {
	public const float MAX_VELOCITY_LAND = 8f;
	public const float MIN_VELOCITY_LAND_DEAD = 1; //1 m/s

	public VFX_Scaled _VfxExplode;
	public VFX_Scaled _vfxSpawn;
	public VFX_Scaled _vfxLand;

	public AudioClip[] _auDeath;
	public float _offsetPitch;

	public bool _stopAudioOnPop = true;

	public float _vol = 1;
	public float _initPitch = 1;
	public SoundCommon _audioLand = SoundCommon.EnemyLandLight;
	public SoundCommon _audioPop = SoundCommon.EnemyPopLight;

	private bool _hasDeathSource;
	private AudioSourceMidevik _auDeathSource;

	private Abstract_Enemy _enemy;
	
	private void Awake(){
		_enemy = GetComponent<Abstract_Enemy>();

		#region Explode
		if(_audioPop != SoundCommon.None || _VfxExplode != null){
			_enemy.OnEnemyExploded += OnEnemyExplode;
		}
		#endregion

		#region Land
		if(_audioLand != SoundCommon.None || _vfxLand != null){
			_enemy.OnObjectLand += OnHitGround;
		}
		#endregion

		#region Death
		if(_auDeath.Length > 0){
			_enemy.OnObjectDisposed += OnEDeath;
			_enemy.OnObjectDestroyed += OnEDestroyed;
		}
		#endregion

		#region Spawn
		if(_vfxSpawn != null){
			_enemy.OnObjectReset += OnEnemySpawn;
		}
		#endregion
	}
	private void OnDestroy() {
		#region Explode
		if(_audioPop != SoundCommon.None || _VfxExplode != null){
			_enemy.OnEnemyExploded -= OnEnemyExplode;
		}
		#endregion
		
		#region Land
		if(_audioLand != SoundCommon.None || _vfxLand != null) {
			_enemy.OnObjectLand -= OnHitGround;
		}
		#endregion
		
		#region Death
		if(_auDeath.Length > 0){
			_enemy.OnObjectDisposed -= OnEDeath;
			_enemy.OnObjectDestroyed -= OnEDestroyed;
		}
		#endregion
		
		#region Spawn
		if(_vfxSpawn != null){
			_enemy.OnObjectReset -= OnEnemySpawn;
		}
		#endregion
	}

	private void OnEnable(){
		_hasDeathSource = false;
	}

	private void OnEDeath(){
		if(_enemy.HasAppearedOnce) {
			_hasDeathSource = true;
			// Integer Random.Range excludes its upper bound, so the index covers the whole array.
			// Pitch drops with size, e.g. _initPitch 1 and a size offset of 0.2 give 0.8.
			_auDeathSource = SoundManager.PlaySound(_auDeath[Random.Range(0,_auDeath.Length)], _offsetPitch, _initPitch - _enemy.CurrentSizeOffset, _vol);
		}
	}
	
	private void OnEnemySpawn(){
		// Effects are centered at the enemy center plus the configured offset and scaled by the
		// enemy's current size.
		ParticleFactory.CreateParticle(_vfxSpawn._vfx,_vfxSpawn._centerOffset + _enemy.ObjectCenter,_vfxSpawn._scaleAdjust * _enemy.CurrentSize);
	}

	private void OnEDestroyed(){
		// The flag limits Stop to a source recorded since the last enable.
		if(_stopAudioOnPop && _hasDeathSource){
			_auDeathSource.Stop();
		}
	}

	//event callbacks
	private void OnEnemyExplode(){
		ParticleFactory.CreateParticle(_VfxExplode._vfx,_VfxExplode._centerOffset + _enemy.ObjectCenter,_VfxExplode._scaleAdjust * _enemy.CurrentSize);
		SoundFactory.PlayCommonSound(_audioPop);
	}

	private void OnHitGround(HitFloorStatus status){
		// Land sounds play only after the enemy has appeared once. A living enemy needs a Landed
		// status, and a dead one needs a vertical velocity above 1.
		if(_enemy.HasAppearedOnce) {
			if(_enemy.g_isAlive){
				if(status == HitFloorStatus.Landed){
					SoundFactory.PlayCommonSound(_audioLand);
				}
			} else {
				float vY = _enemy.RigidBody.velocity.y;
				if(vY > MIN_VELOCITY_LAND_DEAD){
					// The value passed is vY over 8, e.g. vY 4 gives 0.5, and speeds above 8 give
					// more than 1.
					SoundFactory.PlayEnemyLandDead(vY / MAX_VELOCITY_LAND);
				}
			}
		}
	}
}
