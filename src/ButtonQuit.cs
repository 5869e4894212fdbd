/*
 * Quits the application when the Button on the same object is clicked, subscribing in Awake and
 * unsubscribing on destroy.
 */
using UnityEngine;

public class ButtonQuit : MonoBehaviour
{
    // Unity
    private void Awake()
    {
        GetComponent<Button>().OnButtonClick += OnBtnClick;
    }


    private void OnDestroy()
    {
        GetComponent<Button>().OnButtonClick -= OnBtnClick;
    }


    private void OnBtnClick()
    {
        Application.Quit();
    }
}
