/*
 * Shows a shop detail panel for one axe or shield and handles buying or equipping it. Start reads
 * the Item component that sits on the main camera, fills the texts and icon, and shows either the
 * buy or the equip button group. It also caches the saved stage and coin count. click_buy checks
 * coins and a stage gate, writes the purchase into ShopController's arrays, saves them with ES2,
 * deducts the price and asks ShopController to refresh. click_equip records the choice, refreshes
 * ShopController and closes the panel.
 */
using UnityEngine;

public class InfoItemController : MonoBehaviour
{

    /// <summary>
    /// Button group shown when item.Buy is true; click_buy hides it once a purchase succeeds.
    /// </summary>
    public GameObject gBuy;
    /// <summary>
    /// Button group shown when item.Buy is false, or right after a successful purchase.
    /// </summary>
    public GameObject gEquip;

    /// <summary>
    /// Backdrop that is turned on in Start and turned off before the panel closes.
    /// </summary>
    public GameObject plane;
    public tk2dSprite icon;

    public tk2dUIItem exit;
    public tk2dUIItem buy;
    public tk2dUIItem equip;

    public tk2dTextMesh txt_support;
    public tk2dTextMesh txt_name;
    public tk2dTextMesh txt_damage;
    public tk2dTextMesh txt_price;

    /// <summary>
    /// Taken from the main camera in Start, so another script must attach and fill it before this
    /// panel starts.
    /// </summary>
    private Item item;
    /// <summary>
    /// Coin balance cached once in Start, so a change saved elsewhere while the panel is open is
    /// not seen here. click_buy updates it and writes it back.
    /// </summary>
    private int _iTotalCoin;
    /// <summary>
    /// Stays 0 when no "current_stage" key is saved, so every stage-gated item is refused in that
    /// case.
    /// </summary>
    private int _iCurrentStage;

    void Start()
    {
        if (ES2.Exists("current_stage"))
        {
            _iCurrentStage =  ES2.Load<int>("current_stage");
        }
        
        item = Camera.main.GetComponent<Item>();
        icon.spriteId = item.Id;

        txt_support.text = item.Support;
        txt_support.Commit();

        // item.name is the Unity object name of the camera's Item component, since Item declares
        // no name property of its own.
        txt_name.text = item.name;
        txt_name.Commit();

        // Indexes 0–7 are axes and 8–15 are shields. Axes 0–3 get "+N", axes 4–7 get " +N" with a
        // leading space, and shields get " +N%". For example, Damage 5 at index 9 gives " +5%".
        // Other indexes leave the text as it was, but it is still committed below.
        switch (item.Index)
        {
            case 0: txt_damage.text = "+" + item.Damage; break;
            case 1: txt_damage.text = "+" + item.Damage; break;
            case 2: txt_damage.text = "+" + item.Damage; break;
            case 3: txt_damage.text = "+" + item.Damage; break;
            case 4: txt_damage.text = " +" + item.Damage; break;
            case 5: txt_damage.text = " +" + item.Damage; break;
            case 6: txt_damage.text = " +" + item.Damage; break;
            case 7: txt_damage.text = " +" + item.Damage; break;
            case 8: txt_damage.text = " +" + item.Damage + "%"; break;
            case 9: txt_damage.text = " +" + item.Damage + "%"; break;
            case 10: txt_damage.text = " +" + item.Damage + "%"; break;
            case 11: txt_damage.text = " +" + item.Damage + "%"; break;
            case 12: txt_damage.text = " +" + item.Damage + "%"; break;
            case 13: txt_damage.text = " +" + item.Damage + "%"; break;
            case 14: txt_damage.text = " +" + item.Damage + "%"; break;
            case 15: txt_damage.text = " +" + item.Damage + "%"; break;
            default: break;
        }
        txt_damage.Commit();

        // Concatenating with an empty string turns the int price into text, so 250 shows as "250".
        txt_price.text = "" + item.Price;
        txt_price.Commit();

        // Buy false means the equip group is shown, and true means the buy group is shown. Only
        // one of the two is switched on here.
        if (item.Buy == false)
        {
            gEquip.SetActive(true);
        }
        else
        {
            gBuy.SetActive(true);
        }
        plane.SetActive(true);

        // A missing key counts as zero coins, which makes click_buy refuse any item with a
        // positive price.
        if (ES2.Exists("coin"))
        {
            _iTotalCoin = ES2.Load<int>("coin");
        }
        else
        {
            _iTotalCoin = 0;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Handlers are attached on enable and removed on disable, so re-enabling does not add
    /// duplicates and a destroyed panel leaves no handlers on its buttons.
    /// </summary>
    void OnEnable()
    {
        exit.OnClick += click_exit;
        buy.OnClick += click_buy;
        equip.OnClick += click_equip;
    }

    void OnDisable()
    {
        exit.OnClick -= click_exit;
        buy.OnClick -= click_buy;
        equip.OnClick -= click_equip;
    }

    /// <summary>
    /// Marks an axe slot as bought. The value passed is the slot plus one, so slot 2 stores 3. The
    /// whole ShopController array is then saved under "_iArrBuyAxes".
    /// </summary>
    void save_axe_buy_item(int index, int value)
    {
        Camera.main.GetComponent<ShopController>()._iBuyAxes[index] = value;
        ES2.Save<int>(Camera.main.GetComponent<ShopController>()._iBuyAxes, "_iArrBuyAxes");
    }
    /// <summary>
    /// Plays the equip sound, sets the axe slot in ShopController's equip array, and saves both the
    /// chosen slot number and the full array.
    /// </summary>
    void save_axe_equip_item(int index,int value)
    {
        GameObject.Find("SoundManager").SendMessage("play_audio_equip_weapon", SendMessageOptions.DontRequireReceiver);
        Camera.main.GetComponent<ShopController>()._iEquipAxes[index] = value;
        ES2.Save<int>(index, "_iAxeIndex");
        ES2.Save<int>(Camera.main.GetComponent<ShopController>()._iEquipAxes, "_iArrEquipAxes");
    }

    /// <summary>
    /// Same as the axe version, but for the shield array saved under "_iArrBuyShields".
    /// </summary>
    void save_shield_buy_item(int index, int value)
    {
        Camera.main.GetComponent<ShopController>()._iBuyShields[index] = value;
        ES2.Save<int>(Camera.main.GetComponent<ShopController>()._iBuyShields, "_iArrBuyShields");
    }
    /// <summary>
    /// Plays the armor sound, then records and saves the shield slot and the shield equip array.
    /// </summary>
    void save_shield_equip_item(int index, int value)
    {
        GameObject.Find("SoundManager").SendMessage("play_audio_equip_armor", SendMessageOptions.DontRequireReceiver);
        Camera.main.GetComponent<ShopController>()._iEquipShields[index] = value;
        ES2.Save<int>(index, "_iShieldIndex");
        ES2.Save<int>(Camera.main.GetComponent<ShopController>()._iEquipShields, "_iArrEquipShields");
    }

    void click_exit()
    {
        plane.SetActive(false);
        // Destroying the panel also runs OnDisable, which removes the button handlers.
        Destroy(gameObject);
    }

    void click_buy()
    {
        // The player needs at least the price. For example, 300 coins against a price of 500
        // returns here with nothing changed.
        if (_iTotalCoin < item.Price)
        {
            return;
        }
        GameObject.Find("SoundManager").SendMessage("play_audio_buy_success", SendMessageOptions.DontRequireReceiver);
        // Item indexes map to slots: 0–7 become axe slots 0–7, and 8–15 become shield slots 0–7,
        // each stored with the value slot+1. Indexes outside 0–15 match no case but still go on to
        // the coin deduction below.
        switch (item.Index)
        {
            case 0: save_axe_buy_item(0, 1); break;
            case 1: save_axe_buy_item(1, 2); break;
            case 2: save_axe_buy_item(2, 3); break;
            case 3: save_axe_buy_item(3, 4); break;

            // Axes 4 and 5 need the saved stage to be above 10, so stage 10 itself is refused.
            case 4:
                if(_iCurrentStage > 10)
                {
                    save_axe_buy_item(4, 5);
                }
                else
                {
                    // When refused, the panel is destroyed and a PopupMessage is spawned at its
                    // position. The return skips the coin deduction, so nothing is spent.
                    Destroy(gameObject);
                    GameObject go = Resources.Load<GameObject>("PopupMessage");
                    GameObject _go = (GameObject)Instantiate(go, transform.position, Quaternion.identity);
                    _go.GetComponent<PopupMessage>().strMessage = "Require 10 level!!!";
                    return;
                }
            break;

            case 5:
                if (_iCurrentStage > 10)
                {
                    save_axe_buy_item(5, 6);
                }
                else
                {
                    Destroy(gameObject);
                    GameObject go = Resources.Load<GameObject>("PopupMessage");
                    GameObject _go = (GameObject)Instantiate(go, transform.position, Quaternion.identity);
                    _go.GetComponent<PopupMessage>().strMessage = "Require 10 level!!!";
                    return;
                }
                break;

            // Axes 6 and 7 need the stage to be above 15.
            case 6: 
                if (_iCurrentStage > 15)
                {
                    save_axe_buy_item(6, 7);
                }
                else
                {
                    Destroy(gameObject);
                    GameObject go = Resources.Load<GameObject>("PopupMessage");
                    GameObject _go = (GameObject)Instantiate(go, transform.position, Quaternion.identity);
                    _go.GetComponent<PopupMessage>().strMessage = "Require 15 level!!!";
                    return;
                }
                break;

            case 7: 
                if (_iCurrentStage > 15)
                {
                    save_axe_buy_item(7, 8);
                }
                else
                {
                    Destroy(gameObject);
                    GameObject go = Resources.Load<GameObject>("PopupMessage");
                    GameObject _go = (GameObject)Instantiate(go, transform.position, Quaternion.identity);
                    _go.GetComponent<PopupMessage>().strMessage = "Require 15 level!!!";
                    return;
                }
                break;

            // Shield cases follow the axe pattern: shields 0–3 are ungated, 4–5 need a stage above
            // 10, and 6–7 need a stage above 15.
            case 8: save_shield_buy_item(0, 1); break;
            case 9: save_shield_buy_item(1, 2); break;
            case 10: save_shield_buy_item(2, 3); break;
            case 11: save_shield_buy_item(3, 4); break;

            case 12: 
                if (_iCurrentStage > 10)
                {
                    save_shield_buy_item(4, 5);
                }
                else
                {
                    Destroy(gameObject);
                    GameObject go = Resources.Load<GameObject>("PopupMessage");
                    GameObject _go = (GameObject)Instantiate(go, transform.position, Quaternion.identity);
                    _go.GetComponent<PopupMessage>().strMessage = "Require 10 level!!!";
                    return;
                }
                break;

            case 13: 
                if (_iCurrentStage > 10)
                {
                    save_shield_buy_item(5, 6);
                }
                else
                {
                    Destroy(gameObject);
                    GameObject go = Resources.Load<GameObject>("PopupMessage");
                    GameObject _go = (GameObject)Instantiate(go, transform.position, Quaternion.identity);
                    _go.GetComponent<PopupMessage>().strMessage = "Require 10 level!!!";
                    return;
                }
                break;

            case 14: 
                if (_iCurrentStage > 15)
                {
                    save_shield_buy_item(6, 7);
                }
                else
                {
                    Destroy(gameObject);
                    GameObject go = Resources.Load<GameObject>("PopupMessage");
                    GameObject _go = (GameObject)Instantiate(go, transform.position, Quaternion.identity);
                    _go.GetComponent<PopupMessage>().strMessage = "Require 15 level!!!";
                    return;
                }
                break;

            case 15: 
                if (_iCurrentStage > 15)
                {
                    save_shield_buy_item(7, 8);
                }
                else
                {
                    Destroy(gameObject);
                    GameObject go = Resources.Load<GameObject>("PopupMessage");
                    GameObject _go = (GameObject)Instantiate(go, transform.position, Quaternion.identity);
                    _go.GetComponent<PopupMessage>().strMessage = "Require 15 level!!!";
                    return;
                }
                break;

            default: break;
        }

        // Deduction happens only after the switch, so gated refusals never reach it. For example,
        // 800 coins minus a price of 500 saves 300.
        _iTotalCoin = _iTotalCoin - item.Price;
        ES2.Save<int>(_iTotalCoin, "coin");
        // The panel swaps to the equip buttons, so the item just bought can be equipped without
        // reopening.
        gBuy.SetActive(false);
        gEquip.SetActive(true);
        // These calls ask ShopController by method name to refresh its coin display and purchase
        // marks.
        Camera.main.GetComponent<ShopController>().SendMessage("update_coin");
        Camera.main.GetComponent<ShopController>().SendMessage("stick_buy_axe");
        Camera.main.GetComponent<ShopController>().SendMessage("stick_buy_shield");
    }

    void click_equip()
    {
        // Uses the same index-to-slot mapping as click_buy, but with no coin check and no stage
        // check.
        switch (item.Index)
        {
            case 0: save_axe_equip_item(0, 1); break;
            case 1: save_axe_equip_item(1, 2); break;
            case 2: save_axe_equip_item(2, 3); break;
            case 3: save_axe_equip_item(3, 4); break;
            case 4: save_axe_equip_item(4, 5); break;
            case 5: save_axe_equip_item(5, 6); break;
            case 6: save_axe_equip_item(6, 7); break;
            case 7: save_axe_equip_item(7, 8); break;
            case 8: save_shield_equip_item(0, 1); break;
            case 9: save_shield_equip_item(1, 2); break;
            case 10: save_shield_equip_item(2, 3); break;
            case 11: save_shield_equip_item(3, 4); break;
            case 12: save_shield_equip_item(4, 5); break;
            case 13: save_shield_equip_item(5, 6); break;
            case 14: save_shield_equip_item(6, 7); break;
            case 15: save_shield_equip_item(7, 8); break;
            default: break;
        }

        plane.SetActive(false);
        // ShopController is asked to refresh its equip marks before the panel destroys itself.
        Camera.main.GetComponent<ShopController>().SendMessage("stick_equip_axe");
        Camera.main.GetComponent<ShopController>().SendMessage("stick_equip_shield");
        Destroy(gameObject);
    }
}
