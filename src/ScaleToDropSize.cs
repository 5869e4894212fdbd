/*
 * Sets its object's local scale to 0.66 on every axis when it wakes.
 */
using UnityEngine;

public class ScaleToDropSize : MonoBehaviour
{
	void Awake ()
	{
		transform.localScale = Vector3.one * .66f;
	}
}
