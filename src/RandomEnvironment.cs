using UnityEngine;

public class RandomEnvironment : MonoBehaviour {
	void Start() {
		// Picks any member of EnvironmentType, including None, which yields no scenery.
		int num = UnityEngine.Random.Range(0, System.Enum.GetNames(typeof(EnvironmentType)).Length);
		GetComponent<EnvironmentController>().Generate((EnvironmentType)num);
	}
}
