/*
 * Sets its object active or inactive at Awake from the standalone flag.
 */
using UnityEngine;

public class ShowOnSelectedPlatforms : MonoBehaviour 
{
	public bool _standalone;

	void Awake()
	{
		gameObject.SetActive(this._standalone);
	}
}
