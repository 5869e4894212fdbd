/*
 * Component whose Start and private Connect methods both have empty bodies.
 */
using UnityEngine;

public class NetworkTest : MonoBehaviour {

	public void Start () {
	
	}
	
	private void Connect () {

	}
}
