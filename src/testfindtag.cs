/*
 * At start, logs the name of every active game object on the layer named EnvironmentGen.
 */
using UnityEngine;

public class testfindtag : MonoBehaviour {

	void Start ()
    {
        GameObject[] g = FindObjectsOfType<GameObject>();

        for(int n = 0; n < g.Length; n++)
        {
            if(g[n].layer == LayerMask.NameToLayer("EnvironmentGen"))
            {
                Debug.Log(g[n].transform.name);
            }
        }
	}
}
