/*
 * Flashes the renderers' materials when the sibling Hitable_Obj is damaged and tints them with its
 * active status color. While a flash, alpha or status is active, the materials use the first
 * cached material's shader, and once none remains they fall back to the toon shader. A hit sets
 * the flash to 0.66 and enables Update, which lowers it by 1.5 per second of player time and
 * disables itself at zero, so a flash lasts about 0.44 seconds.
 */
using UnityEngine;

[RequireComponent(typeof(Hitable_Obj))]
public class HitableObjHitVFX : MonoBehaviour {
	private const float m_flashPercent = 0.66f;
	private const float m_flashVanishSpeed = 1.5f;
	
	public Renderer[] _renderers;
	
	private Material[] _cachedMats;
	private float _flashPercent;
	Hitable_ObjStatus _objStatus;
	
	private bool _hasAlpha;
	private Shader _normalShader;

	private void Awake(){
		enabled = false;
		
		// With no renderers assigned, skinned mesh renderers in the children are used. At least
		// one renderer is needed, since _cachedMats[0] is read below.
		if(_renderers.Length == 0){
			_renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
		}
		
		_cachedMats = new Material[_renderers.Length];
		int i;
		for(i=0;i<_cachedMats.Length;i++){
			// Renderer.material gives each renderer its own material instance, so edits here
			// affect only this object.
			_cachedMats[i] = _renderers[i].material;
		}
		
		_normalShader = _cachedMats[0].shader;
		
		SetDamagePercent(0);
		
		Hitable_Obj hitObj = GetComponent<Hitable_Obj>();
		hitObj.OnObjectDamaged	+= ObjectHit;
		hitObj.Status.OnStatusActivated+= ActivateStatusEffect;
		hitObj.Status.OnStatusComplete += OnStatusComplete;
		hitObj.OnObjectReset += OnObjReset;
		_objStatus = hitObj.Status;
	}
	private void OnDestroy(){
		Hitable_Obj hitObj = GetComponent<Hitable_Obj>();
		if(hitObj != null){
			hitObj.OnObjectDamaged	-= ObjectHit;
			hitObj.Status.OnStatusActivated-= ActivateStatusEffect;
			hitObj.Status.OnStatusComplete	-= OnStatusComplete;
			hitObj.OnObjectReset			-= OnObjReset;
		}
	}
	
	/// <summary>
	/// Call this after the renderers' materials are replaced elsewhere, so later edits reach the
	/// new ones; it also switches them to the toon shader.
	/// </summary>
	public void MaterialWasUpdated(){
		for(int i = 0; i < _cachedMats.Length; i++){
			_cachedMats[i] = _renderers[i].material;
			_cachedMats[i].shader = ShaderManager.SHADER_TOON;
		}
	}
	
	private void Update(){
		_flashPercent -= m_flashVanishSpeed * GameDelta.g_playerDTime;
		SetDamagePercent(_flashPercent);
		
		// Clamping to zero and writing that value again keeps a negative value off the materials.
		if(_flashPercent < 0){
			_flashPercent = 0;
			enabled = false;
			SetDamagePercent (_flashPercent);

			if (!_hasAlpha && !_objStatus.IsAffected()) {
				SetShader (ShaderManager.SHADER_TOON);
			}
		}
	}

	public void StartAlpha(bool start){
		_hasAlpha = start;
		if(start){
			SetShader (_normalShader);
		} else {
			// Ending alpha restores the toon shader only when no flash or status still needs the
			// normal shader.
			if (_flashPercent <= 0 && !_objStatus.IsAffected()) {
				SetShader(ShaderManager.SHADER_TOON);
			}
		}
	}
	
	float _alpha = 1;
	public void SetAlpha(float value){
		for(int i = 0; i < _cachedMats.Length; i++){
			_cachedMats[i].SetFloat(ShaderManager.GetShaderProperty(ShaderProperties.Alpha),value);
		}
		_alpha = value;
	}
	
	public float Alpha{
		get{
			return _alpha;
		}
	}

	private void OnObjReset(){
		_flashPercent = 0;
		enabled = false;
		SetDamagePercent (_flashPercent);
		SetShader (ShaderManager.SHADER_TOON);
	}
	
	private void ObjectHit(int dmg,Vector3 pos,PopTextType pType){
		SetShader (_normalShader);
		_flashPercent = m_flashPercent;
		enabled = true;
	}
	
	private void SetDamagePercent(float percent){
		for(int i = 0; i < _cachedMats.Length; i++){
			_cachedMats[i].SetFloat(ShaderManager.GetShaderProperty(ShaderProperties.DamagePercent),percent);
		}
	}
	
	private void StopStatusEffectColors(){
		// Colors return to white in both branches, but the shader switches to toon only when
		// neither alpha nor a flash still needs the normal one.
		if (!_hasAlpha && _flashPercent <= 0) {
			for (int i = 0; i < _cachedMats.Length; i++) {
				_cachedMats[i].SetColor (ShaderManager.GetShaderProperty (ShaderProperties.DamageStatus), Color.white);
				_cachedMats [i].shader = ShaderManager.SHADER_TOON;
			}
		} else {
			for (int i = 0; i < _cachedMats.Length; i++) {
				_cachedMats[i].SetColor (ShaderManager.GetShaderProperty (ShaderProperties.DamageStatus), Color.white);
			}
		}
	}
	
	private void ActivateStatusEffect(StatusAffector sA){
		for(int i = 0; i < _cachedMats.Length; i++){
			_cachedMats[i].shader = _normalShader;
			_cachedMats[i].SetColor(ShaderManager.GetShaderProperty(ShaderProperties.DamageStatus),sA.StatusColor);
		}
	}
	private void OnStatusComplete(StatusAffector sA,bool complete){
		if(complete){
			bool cont = true;
			
			int i;
			// Looks in enum order for another active status besides the one that ended, and shows
			// its color instead.
			for(i=0;i<Hitable_ObjStatus.NUM_STATUSES;i++){
				StatusEffect tempEffect = (StatusEffect)i;
				
				if(_objStatus.CheckStatusActive(tempEffect) && sA.StatusEffect != tempEffect){
					ActivateStatusEffect(_objStatus.GetStatus(tempEffect));
					cont = false;
					break;
				}
			}
			
			if(cont){
				StopStatusEffectColors();
			}
		}
	}
	
	private void SetShader(Shader s){
		for(int i = 0; i < _cachedMats.Length; i++){
			_cachedMats[i].shader = s;
		}
	}
}
