/*
 * Turns a sibling Button's presses into an on/off toggle that starts on and reports each change,
 * including direct SetActive calls, through OnActivate.
 */
using UnityEngine;

[RequireComponent (typeof (Button))]
public class ButtonCheck : MonoBehaviour
{
    bool _active = true;
    public event System.Action<bool> OnActivate;
    void Awake()
    {
        GetComponent<Button> ().OnButtonPress += OnBtnPress;
    }

    void OnDestroy()
    {
        GetComponent<Button>().OnButtonPress -= OnBtnPress;
    }

    void OnBtnPress(bool press)
    {
        // Only a true press value flips the state; false is ignored.
        if (press)
        {
            SetActive(!_active);
        }
    }

    public void SetActive(bool active)
    {
        _active = active;
        if (OnActivate != null)
            OnActivate(_active);
    }
}
