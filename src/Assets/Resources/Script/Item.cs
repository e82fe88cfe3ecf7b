/*
 * Plain data holder for one shop entry: sprite id, slot index, support text, damage, price and a
 * buy flag. InfoItemController reads it from the main camera, where indexes 0–7 are axes and 8–15
 * are shields. The buy flag decides whether the buy or the equip buttons are shown.
 */
using UnityEngine;

public class Item : MonoBehaviour {

    private int _iId;
    private int _iIndex;
    private string _strSupport;

    private int _iDamage;
    private int _iPrice;

    private bool _bBuy;

    public int Index
    {
        get { return _iIndex; }
        set { _iIndex = value; }
    }
    public int Id
    {
        get { return _iId; }
        set { _iId = value; }
    }
    
    public string Support
    {
        get { return _strSupport; }
        set { _strSupport = value; }
    }
    
    public int Damage
    {
        get { return _iDamage; }
        set { _iDamage = value; }
    }

    public int Price
    {
        get { return _iPrice; }
        set { _iPrice = value; }
    }
    public bool Buy
    {
        get { return _bBuy; }
        set { _bBuy = value; }
    }
}
