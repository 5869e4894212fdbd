/*
 * Lays a row of random, rotated and spaced pooled props from this transform toward _end, each on
 * this object's layer and parented to it. Only Rocky maps to settings, so other types place
 * nothing. A layer with a positive _distance gets its own fogged material copy. Pooled instances
 * of the previous type's prefabs are released when the type changes.
 */
using System;
using UnityEngine;

public class EnvironmentGenerator : MonoBehaviour {
	[Serializable]
	public class EnvironmentCustom {
		public Vector2 _heightOffset, _distance, _xRotation;
		public int _snapToAngle;
		public Vector2 _zRotation, _yRotation = new Vector2(0f, 360f);
		public Renderer[] _objects;
	}

	[Serializable]
	public class Environment {
		public Vector2 _heightOffset, _distance, _xRotation;
		public int _snapToAngle;
		public Vector2 _zRotation, _yRotation = new Vector2(0f, 360f);
		public Renderer[] _objects;
		public Space _space = Space.Self;
		public bool _offsetZ = true;
	}

	public float _distance;
	public Transform _end;
	public Environment _rocky;

	
	BetterList<Renderer> _spawnedObjs = new BetterList<Renderer>();
	EnvironmentType _lastEnvironment = EnvironmentType.None;

	public void Generate(EnvironmentType eType, Material mat, Color fogColor) {
		RemoveInactiveInstances(eType);
		Environment environment = GetEnvironment(eType);

		Material envMat;
		// A positive _distance makes a copy with fog distance 1 − _distance and a color _distance
		// of the way from clear to the fog color. For example, 0.25 gives 0.75 and a
		// quarter-strength tint. Otherwise the shared material is used directly.
		if (_distance > 0f) {
			envMat = new Material(mat);
			envMat.SetFloat(ShaderManager.GetShaderProperty(ShaderProperties.FogDistance), 1f - _distance);
			envMat.SetColor(ShaderManager.GetShaderProperty(ShaderProperties.Color), Color.Lerp(Color.clear, fogColor, _distance));
		} else {
			envMat = mat;
		}

		_lastEnvironment = eType;
		int myLayer = gameObject.layer;

		if (environment != null &&
			environment._objects.Length > 0) {
			float offset = 0f;
			float currDistance = 0f;
			float totalDistance = Vector3.Distance(transform.position, _end.position);
			Vector3 dir = (_end.position - transform.position).normalized;
			bool offset_bool = true;
			Transform p = transform;

			while (currDistance < totalDistance) {
				Vector3 heightOffset = Vector3.up * UnityEngine.Random.Range(environment._heightOffset.x, environment._heightOffset.y);

				GameObject prefab = environment._objects[UnityEngine.Random.Range(0, environment._objects.Length)].gameObject;

				Renderer rend = GameObjectFactory.GetObjectInstancePersist(prefab).GetComponent<Renderer>();
				if(!rend.gameObject.activeSelf)
					Debug.Log("Inactive", rend.gameObject);
				rend.gameObject.layer = myLayer;

				rend.transform.parent = p;
				// Resetting to the prefab's rotation before the random X, Y and Z turns keeps a
				// reused pooled instance from carrying its earlier rotation.
				rend.transform.rotation = prefab.transform.rotation;
				rend.transform.Rotate(new Vector3(UnityEngine.Random.Range(environment._xRotation.x, environment._xRotation.y), 0f, 0f), environment._space);
				rend.material = envMat;

				float rotation = UnityEngine.Random.Range(environment._yRotation.x, environment._yRotation.y);
				if (environment._snapToAngle > 0) {
					// With a snap of 90, a rolled 130° becomes round(1.44) × 90 = 90°.
					rotation = Mathf.Round(rotation / environment._snapToAngle) * environment._snapToAngle;
				}

				rend.transform.Rotate(new Vector3(0, rotation, 0), environment._space);
				rend.transform.Rotate(new Vector3(0, 0, UnityEngine.Random.Range(environment._zRotation.x, environment._zRotation.y)), environment._space);

				if (environment._offsetZ) {
					// Successive objects alternate forward and back by their own Z extent to
					// stagger the row.
					heightOffset += Vector3.forward * (offset_bool ? rend.bounds.extents.z : rend.bounds.extents.z * -1f);
					offset_bool = !offset_bool;
				}
					

				float objDistance = rend.bounds.extents.x;
				// Each step adds this object's half width, the previous object's half width and a
				// random gap, so neighbours sit edge to edge plus the gap. Abs keeps the step
				// non-negative.
				currDistance += Mathf.Abs(objDistance + offset + UnityEngine.Random.Range(environment._distance.x, environment._distance.y));

				rend.transform.position = transform.position + (dir * currDistance) + heightOffset;

				offset = objDistance;
				_spawnedObjs.Add(rend);
			}
		}
	}

	public void Clear() {
		for (int i = 0; i < _spawnedObjs.size; i++) {
			_spawnedObjs[i].gameObject.SetActive(false);
		}
		_spawnedObjs.Clear();
	}

	public void RemoveInactiveInstances(EnvironmentType newEnv) {
		if (newEnv != _lastEnvironment) {
			Environment env = GetEnvironment(_lastEnvironment);
			if (env != null) {
				for (int i = 0; i < env._objects.Length; i++) {
					GameObjectFactory.RemoveInactiveInstances(env._objects[i].gameObject);
				}
			}
		}
	}

	Environment GetEnvironment(EnvironmentType type) {
		switch (type) {
			case EnvironmentType.Rocky: return _rocky;
		}

		return null;
	}

}
