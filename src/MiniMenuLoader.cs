/*
 * Loads its mini menu scene on Start unless that menu is already flagged loaded.
 */
using UnityEngine;

public class MiniMenuLoader : MonoBehaviour
{
    public MiniMenu _miniMenu;

    void Start()
    {
        MenuSkill.LoadMiniMenu(_miniMenu);
    }
}
