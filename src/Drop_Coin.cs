using UnityEngine;
using System.Collections;

/// <summary>
/// Pays its value to the player when its Drop is picked up.
/// </summary>
[RequireComponent(typeof(Drop))]
public class Drop_Coin : MonoBehaviour
{
    //How much coin a drop should be worth on pickup.
    public int _value;                  
    //Innitial size of the coin stack when a Coin Stack is spawned with the DropFactory code.
    public int _initAmount = 10;

    #region MonoBehaviour Methods
    private void Awake()
    {
        GetComponent<Drop>().OnItemPickedUp += OnItemPickedUp;
    }

    private void OnDestroy()
    {
        GetComponent<Drop>().OnItemPickedUp -= OnItemPickedUp;
    }

    /* Award coins to player if the coin is picked up. */
    private void OnItemPickedUp(PlayerBehaviour pB)
    {
        pB.AddCash(_value);
    }
    #endregion

    #region Properties
    public int Value
    {
        get { return _value; }
    }

    public int InitAmount
    {
        get { return _initAmount; }
    }
    #endregion

}
