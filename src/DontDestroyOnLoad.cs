/*
 * Keeps the GameObject carrying this component alive across scene loads, marking it once in Awake.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
