/*
 * On Start, turns off the collider on each Button under this object so that they ignore touches,
 * and deactivates the whole object if _disable is set.
 */
using UnityEngine;

public class TouchDisabler : MonoBehaviour
{
    public bool _disable = true;

    private void Start()
    {
        Button[] buttons = GetComponentsInChildren<Button>();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Collider>().enabled = false;
        }

        if (_disable)
        {
            gameObject.SetActive(false);
        }
    }
}
