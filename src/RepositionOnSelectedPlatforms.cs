/*
 * When the standalone flag is set, moves the object at Awake to a fixed position, in local or
 * world space.
 */
using UnityEngine;

public class RepositionOnSelectedPlatforms : MonoBehaviour 
{
	public bool _standalone;

	public bool _localSpace = true; // Otherwise uses world space
	public Vector3 _newPos;

	void Awake()
	{
		if (this._standalone)
			Reposition();
	}

	void Reposition()
	{
		if (this._localSpace)
			GetComponent<Transform>().localPosition = this._newPos;
		else
			GetComponent<Transform>().position = this._newPos;
	}
}
