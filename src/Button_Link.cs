/*
 * Opens the URL held in _link through Application.OpenURL whenever the required Button on the same
 * object raises a click.
 */
using UnityEngine;

[RequireComponent(typeof(Button))]
public class Button_Link : MonoBehaviour
{
    // Exposed in the inspector
    public string _link;

    // Unity
    private void Awake()
    {
        GetComponent<Button>().OnButtonClick += OnBtnClick;
    }


    private void OnDestroy()
    {
        GetComponent<Button>().OnButtonClick -= OnBtnClick;
    }


    private void OnBtnPress(bool press)
    {
        if (press)
        {
            OnBtnClick();
        }
    }


    private void OnBtnClick()
    {
        Application.OpenURL(_link);
    }
}
