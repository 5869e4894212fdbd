/*
 * Generates an environment from an index between 0 and the number of EnvironmentType names minus
 * one.
 */
using UnityEngine;

public class RandomEnvironment : MonoBehaviour {
	void Start() {
		GetComponent<EnvironmentController>().Generate((EnvironmentType)UnityEngine.Random.Range(0, System.Enum.GetNames(typeof(EnvironmentType)).Length));
	}
}
