/*
 * Plays a one-shot animation on the sibling ItemBag's object each time it gives an item, and
 * resets the pose to the clip's first frame whenever it is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(ItemBag))]
public class ItemBagAnimation : MonoBehaviour
{
    public Animation _anim;

    void Awake()
    {
        GetComponent<ItemBag>().OnItemGiven += PlayAnim;
    }

    void OnDestroy()
    {
        GetComponent<ItemBag>().OnItemGiven -= PlayAnim;
    }

    void OnEnable()
    {
        // Sets the pose to frame 0 and stops playback, so a reused bag does not show the last
        // frame it reached.
        _anim.clip.SampleAnimation(_anim.gameObject, 0);
        _anim.Stop();
    }

    void PlayAnim()
    {
        // Rewinding first lets a quick run of drops restart the clip from the start each time.
        _anim.Rewind();
        _anim.Play();
    }
}
