/*
 * Runs a shop scene where the player inspects axes and shields, buys skill and tower levels with
 * jewels, and leaves for other scenes. Awake caches the click targets of the axe and shield slots,
 * and OnEnable and OnDisable attach and detach the button handlers. Start loads ownership,
 * equipped indices and levels from ES2, and saves a default for any missing key so later handlers
 * can load those keys directly. Upgrade handlers reread the balance and level, charge the current
 * level's price, save the new level and balance, and refresh the labels. Info handlers fill the
 * Item, Skill or TowerUpgrade component on this GameObject and then instantiate a popup prefab.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class ShopController : MonoBehaviour {
	public AudioSource bg_audio;
	public GameObject InfoSkill;
	public GameObject InfoTower;
	public GameObject loading;
	public tk2dTextMesh progress;
	public tk2dTextMesh _tk2dTextCoin;
	public tk2dTextMesh _tk2dTextJewel;
	/// <summary>
	/// Upgrade price labels by position: 0 ice, 1 fire, 2 light, 3 tower, as both Start and the
	/// upgrade handlers write them.
	/// </summary>
	public tk2dTextMesh[] _tk2dTextPriceUpgrade;
	public tk2dSprite button_weapon;
	public tk2dSprite button_skill;
	public tk2dSprite button_tower;
	public tk2dUIItem tk2d_button_weapon;
	public tk2dUIItem tk2d_button_skill;
	public tk2dUIItem tk2d_button_tower;
	public tk2dUIItem tk2d_button_increase_coin;
	public tk2dUIItem tk2d_button_increase_jewel;
	public tk2dUIItem button_next;
	public tk2dUIItem button_back;
	public tk2dUIItem button_ice;
	public tk2dUIItem button_fire;
	public tk2dUIItem button_light;
	public tk2dUIItem button_tower_info;
	public tk2dUIItem button_ice_upgrade;
	public tk2dUIItem button_fire_upgrade;
	public tk2dUIItem button_light_upgrade;
	public tk2dUIItem button_tower_upgrade;
	/// <summary>
	/// Per-slot overlays that stick_buy_axe and stick_buy_shield hide once a slot is owned; the
	/// Equip_ arrays hold the equipped markers, of which stick_equip_axe and stick_equip_shield
	/// leave one active.
	/// </summary>
	public GameObject[] Block_Axe;
	public GameObject[] Equip_Axe;
	public GameObject[] Block_Shield;
	public GameObject[] Equip_Shield;
	/// <summary>
	/// Level markers per upgrade: marker k is lit once the level is above k, so five entries per
	/// array cover levels 1 to 5.
	/// </summary>
	public GameObject[] _gIceLevel;
	public GameObject[] _gFireLevel;
	public GameObject[] _gLightLevel;
	public GameObject[] _gTowerLevel;
	public GameObject[] _gAxes;
	public GameObject[] _gShields;
	/// <summary>
	/// Filled in Awake from _gAxes. OnEnable subscribes handlers to indices 0..7 by position, so
	/// all eight entries of this array and of _tk2dShield must be set by then.
	/// </summary>
	private tk2dUIItem[] _tk2dAxes = new tk2dUIItem[8];
	private tk2dUIItem[] _tk2dShield = new tk2dUIItem[8];
	public GameObject[] _gAxeGraphics;
	public GameObject[] _gShielGraphics;
	/// <summary>
	/// Tab panels used by the handlers: 0 weapons, 1 skills, 2 tower, 3 the coin and jewel panel.
	/// </summary>
	public GameObject[] tabs;
	Item item;
	Skill skill;
	TowerUpgrade towerUpgrade;
	/// <summary>
	/// Per-slot prices, written to the price labels in Start and copied into item.Price when a slot
	/// is clicked; the shield prices work the same way.
	/// </summary>
	int[] _iAxePrice = {1999,3999, 5999, 7999, 9999, 11999, 13999, 15999};
	int[] _iShieldPrice = {1999,3999,5999, 7999, 9999, 12999, 14999, 18999};
	/// <summary>
	/// Jewel cost to go from saved level i to i+1, indexed by levels 0..5. Entry 5 is what a maxed
	/// skill shows, and the balance is still checked against it, but nothing is charged at level 5.
	/// Tower prices follow the same scheme.
	/// </summary>
	int[] _iSkillPrice = { 3, 5, 8, 12, 20, 20};
	int[] _iTowerPrice = { 4, 7, 12, 18, 25, 25};
	/// <summary>
	/// Set only in Start to light markers and choose the first price label; the info and upgrade
	/// handlers load the level from ES2 instead.
	/// </summary>
	int _iIceLevel;
	int _iFireLevel;
	int _iLightLevel;
	int _iTowerLevel;
	/// <summary>
	/// Ownership and equip flags per slot: -1 means not owned, and any other value (Start writes 1)
	/// means owned. Click handlers set item.Buy only for -1.
	/// </summary>
	[HideInInspector] public int[] _iBuyAxes;
	[HideInInspector] public int[] _iEquipAxes;
	[HideInInspector] public int[] _iBuyShields;
	[HideInInspector] public int[] _iEquipShields;
	/// <summary>
	/// Skill stats per saved level 0..5. For example, ice at level 3 gives damage 9, freeze 7 and
	/// delay 15 in click_button_ice.
	/// </summary>
	int[] _iIceDamage = {3, 5, 7, 9, 15, 25};
	int[] _iFireDamage = {5, 10, 15, 20, 30, 40};
	int[] _iLightDamage = {5, 10, 15, 20, 30, 40};
	int[] _iIceFreeze = {5, 5, 5, 7, 7, 7};
	int[] _iFireStun = {1, 1, 1, 2, 2, 2};
	int[] _iLightParalyze = {1, 1, 1, 2, 2, 2};
	int[] _iIceDelay = {20,20,20,15,15,15};
	int[] _iFireDelay = {30,30,30,25,25,25};
	int[] _iLightDelay = {30,30,30,25,25,25};
	/// <summary>
	/// Tower health per level 0..5. At level 2, click_button_tower_info shows 300 as current and
	/// 400 as upgrade.
	/// </summary>
	int[] _iTowerHeath = { 100, 200, 300, 400, 500, 600 };
	/// <summary>
	/// Start replaces this with the saved index, or with 0 when none is stored.
	/// </summary>
	int _iAxeIndex =-1;
	int _iShieldIndex = -1;
	public tk2dTextMesh[] _tk2dTextAxePrice;
	public tk2dTextMesh[] _tk2dTextShieldPrice;
	/// <summary>
	/// Cached jewel balance that update_jewel refreshes from the "jewel" key. The upgrade handlers
	/// refresh it first so the price check uses the stored value.
	/// </summary>
	int _iTotalJewel;
	/// <summary>
	/// Unity calls Awake before OnEnable, and OnEnable dereferences _tk2dAxes and _tk2dShield right
	/// away, so the lookups must run here. An eighth slot beyond index 7 would not fit the fixed
	/// arrays.
	/// </summary>
	private void Awake(){
		Application.targetFrameRate = 60;
		for (int i = 0; i < _gAxes.Length; i++) {			
			_tk2dAxes[i] = _gAxes[i].GetComponent<tk2dUIItem>();
		}
		for (int i = 0; i < _gShields.Length; i++) {
			_tk2dShield[i] = _gShields[i].GetComponent<tk2dUIItem>();
		}
	}
	/// <summary>
	/// Components and saved arrays must load before stick_buy_axe and stick_buy_shield run. Every
	/// key that a handler later loads without an Exists check (the levels and indices) is created
	/// here with 0 if missing.
	/// </summary>
	void Start () {
		//Report screen
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Shop Screen");
		//Send event
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "View", "Shop Screen");
		
		// Each label keeps its scene text if its key has never been saved.
		update_coin ();
		update_jewel ();
		// Item, Skill and TowerUpgrade are looked up on this same GameObject; the info handlers
		// write into them before spawning their popups.
		item = gameObject.GetComponent<Item>();
		skill = gameObject.GetComponent<Skill>();
		towerUpgrade = gameObject.GetComponent<TowerUpgrade>();
		// A missing array defaults to eight -1 entries, meaning nothing bought or equipped, one
		// per slot.
		if(ES2.Exists("_iArrBuyAxes")){			
			_iBuyAxes = ES2.LoadArray<int>("_iArrBuyAxes");
		}else{
			_iBuyAxes = new int[]{-1,-1, -1, -1, -1, -1,-1,-1};
		}

		if(ES2.Exists("_iArrEquipAxes")){			
			_iEquipAxes = ES2.LoadArray<int>("_iArrEquipAxes");
		}else{
			_iEquipAxes = new int[]{-1,-1, -1, -1, -1, -1,-1,-1};
		}

		if(ES2.Exists("_iArrBuyShields")){		
			_iBuyShields = ES2.LoadArray<int>("_iArrBuyShields");
		}else{
			_iBuyShields = new int[]{-1,-1, -1, -1, -1, -1,-1,-1};
		}

		if(ES2.Exists("_iArrEquipShields")){			
			_iEquipShields = ES2.LoadArray<int>("_iArrEquipShields");
		}else{
			_iEquipShields = new int[]{-1,-1, -1, -1, -1, -1, -1, -1};
		}

		// With no stored index, 0 is saved and read back so the key exists. Only the saved slot's
		// marker is switched on here; the others keep their scene state.
		if(ES2.Exists("_iAxeIndex")){
			_iAxeIndex = ES2.Load<int>("_iAxeIndex");
			Equip_Axe[_iAxeIndex].SetActive(true);
		}else{
			ES2.Save<int>(0,"_iAxeIndex");
			_iAxeIndex = ES2.Load<int>("_iAxeIndex");
			Equip_Axe[_iAxeIndex].SetActive(true);
		}
		if(ES2.Exists("_iShieldIndex")){
			_iShieldIndex = ES2.Load<int>("_iShieldIndex");
			Equip_Shield[_iShieldIndex].SetActive(true);
		}else{
			ES2.Save<int>(0,"_iShieldIndex");
			_iShieldIndex = ES2.Load<int>("_iShieldIndex");
			Equip_Shield[_iShieldIndex].SetActive(true);
		}

		// Slot 0 of each type is set to owned and equipped on every visit and saved straight back,
		// so a first run starts with the first axe and shield owned.
		_iBuyAxes[0] = 1;
		_iBuyShields[0] = 1;
		_iEquipAxes[0] = 1;
		_iEquipShields[0] = 1;
		ES2.Save<int>(_iBuyAxes, "_iArrBuyAxes");
		ES2.Save<int>(_iBuyShields, "_iArrBuyShields");
		ES2.Save<int>(_iEquipAxes, "_iArrEquipAxes");
		ES2.Save<int>(_iEquipShields, "_iArrEquipShields");

		// Markers 0..level-1 are lit, so level 3 lights three. The label then shows
		// _iSkillPrice[level], 12 for level 3, which is why the price table needs an entry for
		// level 5.
		if(ES2.Exists("ice_level_skill")){	
			_iIceLevel = ES2.Load<int>("ice_level_skill");			
			for (int i = 0; i < _iIceLevel; i++) {
				_gIceLevel[i].SetActive(true);
			}
			_tk2dTextPriceUpgrade[0].text = _iSkillPrice[_iIceLevel].ToString();
			_tk2dTextPriceUpgrade[0].Commit();
		}else{
			// On the first visit the level is 0, the label shows 3, and the key is saved for the
			// handlers that load it.
			_iIceLevel = 0;
			_tk2dTextPriceUpgrade[0].text = _iSkillPrice[0].ToString();
			_tk2dTextPriceUpgrade[0].Commit();
			ES2.Save<int>(_iIceLevel, "ice_level_skill");
		}
		if(ES2.Exists("fire_level_skill")){	
			_iFireLevel = ES2.Load<int>("fire_level_skill");			
			for (var i = 0; i < _iFireLevel; i++) {
				_gFireLevel[i].SetActive(true);
			}
			_tk2dTextPriceUpgrade[1].text = _iSkillPrice[_iFireLevel].ToString();
			_tk2dTextPriceUpgrade[1].Commit();
		}else{
			_iFireLevel = 0;
			_tk2dTextPriceUpgrade[1].text = _iSkillPrice[0].ToString();
			_tk2dTextPriceUpgrade[1].Commit();
			ES2.Save<int>(_iFireLevel, "fire_level_skill");
		}
		if(ES2.Exists("light_level_skill")){	
			_iLightLevel = ES2.Load<int>("light_level_skill");			
			for (var i = 0; i < _iLightLevel; i++) {
				_gLightLevel[i].SetActive(true);
			}
			_tk2dTextPriceUpgrade[2].text = _iSkillPrice[_iLightLevel].ToString();
			_tk2dTextPriceUpgrade[2].Commit();
		}else{
			_iLightLevel = 0;
			_tk2dTextPriceUpgrade[2].text = _iSkillPrice[0].ToString();
			_tk2dTextPriceUpgrade[2].Commit();
			ES2.Save<int>(_iLightLevel, "light_level_skill");
		}

		// The tower level follows the skill pattern with _iTowerPrice, so level 0 shows 4.
		if(ES2.Exists("tower_level")){	
			_iTowerLevel = ES2.Load<int>("tower_level");			
			for (var i = 0; i < _iTowerLevel; i++) {
				_gTowerLevel[i].SetActive(true);
			}
			_tk2dTextPriceUpgrade[3].text = _iTowerPrice[_iTowerLevel].ToString();
			_tk2dTextPriceUpgrade[3].Commit();
		}else{
			_iTowerLevel = 0;
			_tk2dTextPriceUpgrade[3].text = _iTowerPrice[0].ToString();
			_tk2dTextPriceUpgrade[3].Commit();
			ES2.Save<int>(_iTowerLevel, "tower_level");
		}

		// The shield label array is indexed with the axe loop's j. Both label arrays therefore
		// need the same length, at most 8, to stay inside the price tables.
		for (int j = 0; j < _tk2dTextAxePrice.Length; j++) {
			_tk2dTextAxePrice[j].text = _iAxePrice[j].ToString();
			_tk2dTextAxePrice[j].Commit();
			_tk2dTextShieldPrice[j].text = _iShieldPrice[j].ToString();
			_tk2dTextShieldPrice[j].Commit();
		}
		// Hide the overlays of owned slots, then open the weapon tab with its press icon.
		stick_buy_axe ();
		stick_buy_shield();
		button_weapon.GetComponent<tk2dSprite>().SetSprite("icon vu khi press");
		tabs [0].SetActive (true);
	}
	/// <summary>
	/// Updates only the label; the coin balance is not kept in a field.
	/// </summary>
	void update_coin(){
		if(ES2.Exists("coin")){
			_tk2dTextCoin.text = ES2.Load<int>("coin").ToString();
			_tk2dTextCoin.Commit();
		}
	}
	/// <summary>
	/// Only hides overlays: a slot still at -1 keeps whatever active state its Block_Axe object
	/// already has.
	/// </summary>
	void stick_buy_axe(){
		for (int i = 0; i < _iBuyAxes.Length; i++) {
			if(_iBuyAxes[i] != -1){
				Block_Axe[i].SetActive(false);
			}
		}
	}
	void stick_buy_shield(){
		for (int i = 0; i < _iBuyShields.Length; i++) {
			if(_iBuyShields[i] != -1){
				Block_Shield[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Activates the marker for the saved axe index and deactivates the other seven. A missing key,
	/// or an index outside 0..7 that matches no case, leaves every marker unchanged.
	/// </summary>
	void stick_equip_axe(){
		if(ES2.Exists("_iAxeIndex")){
		switch(ES2.Load<int>("_iAxeIndex")){
		case 0:
			Equip_Axe[0].SetActive(true);
			Equip_Axe[1].SetActive(false);
			Equip_Axe[2].SetActive(false);
			Equip_Axe[3].SetActive(false);
			Equip_Axe[4].SetActive(false);
			Equip_Axe[5].SetActive(false);
			Equip_Axe[6].SetActive(false);
			Equip_Axe[7].SetActive(false);
			break;
		case 1:
			Equip_Axe[0].SetActive(false);
			Equip_Axe[1].SetActive(true);
			Equip_Axe[2].SetActive(false);
			Equip_Axe[3].SetActive(false);
			Equip_Axe[4].SetActive(false);
			Equip_Axe[5].SetActive(false);
			Equip_Axe[6].SetActive(false);
			Equip_Axe[7].SetActive(false);
			break;
		case 2:
			Equip_Axe[0].SetActive(false);
			Equip_Axe[1].SetActive(false);
			Equip_Axe[2].SetActive(true);
			Equip_Axe[3].SetActive(false);
			Equip_Axe[4].SetActive(false);
			Equip_Axe[5].SetActive(false);
			Equip_Axe[6].SetActive(false);
			Equip_Axe[7].SetActive(false);
			break;
		case 3:
			Equip_Axe[0].SetActive(false);
			Equip_Axe[1].SetActive(false);
			Equip_Axe[2].SetActive(false);
			Equip_Axe[3].SetActive(true);
			Equip_Axe[4].SetActive(false);
			Equip_Axe[5].SetActive(false);
			Equip_Axe[6].SetActive(false);
			Equip_Axe[7].SetActive(false);
			break;
		case 4:
			Equip_Axe[0].SetActive(false);
			Equip_Axe[1].SetActive(false);
			Equip_Axe[2].SetActive(false);
			Equip_Axe[3].SetActive(false);
			Equip_Axe[4].SetActive(true);
			Equip_Axe[5].SetActive(false);
			Equip_Axe[6].SetActive(false);
			Equip_Axe[7].SetActive(false);
			break;
		case 5:
			Equip_Axe[0].SetActive(false);
			Equip_Axe[1].SetActive(false);
			Equip_Axe[2].SetActive(false);
			Equip_Axe[3].SetActive(false);
			Equip_Axe[4].SetActive(false);
			Equip_Axe[5].SetActive(true);
			Equip_Axe[6].SetActive(false);
			Equip_Axe[7].SetActive(false);
			break;
		case 6:
			Equip_Axe[0].SetActive(false);
			Equip_Axe[1].SetActive(false);
			Equip_Axe[2].SetActive(false);
			Equip_Axe[3].SetActive(false);
			Equip_Axe[4].SetActive(false);
			Equip_Axe[5].SetActive(false);
			Equip_Axe[6].SetActive(true);
			Equip_Axe[7].SetActive(false);
			break;
		case 7:
			Equip_Axe[0].SetActive(false);
			Equip_Axe[1].SetActive(false);
			Equip_Axe[2].SetActive(false);
			Equip_Axe[3].SetActive(false);
			Equip_Axe[4].SetActive(false);
			Equip_Axe[5].SetActive(false);
			Equip_Axe[6].SetActive(false);
			Equip_Axe[7].SetActive(true);
			break;
		}
	}
}
	/// <summary>
	/// Same pattern for Equip_Shield, driven by the "_iShieldIndex" key.
	/// </summary>
	void stick_equip_shield(){
		if(ES2.Exists("_iShieldIndex")){
		switch(ES2.Load<int>("_iShieldIndex")){
		case 0:
			Equip_Shield[0].SetActive(true);
			Equip_Shield[1].SetActive(false);
			Equip_Shield[2].SetActive(false);
			Equip_Shield[3].SetActive(false);
			Equip_Shield[4].SetActive(false);
			Equip_Shield[5].SetActive(false);
			Equip_Shield[6].SetActive(false);
			Equip_Shield[7].SetActive(false);
			break;
		case 1:
			Equip_Shield[0].SetActive(false);
			Equip_Shield[1].SetActive(true);
			Equip_Shield[2].SetActive(false);
			Equip_Shield[3].SetActive(false);
			Equip_Shield[4].SetActive(false);
			Equip_Shield[5].SetActive(false);
			Equip_Shield[6].SetActive(false);
			Equip_Shield[7].SetActive(false);
			break;
		case 2:
			Equip_Shield[0].SetActive(false);
			Equip_Shield[1].SetActive(false);
			Equip_Shield[2].SetActive(true);
			Equip_Shield[3].SetActive(false);
			Equip_Shield[4].SetActive(false);
			Equip_Shield[5].SetActive(false);
			Equip_Shield[6].SetActive(false);
			Equip_Shield[7].SetActive(false);
			break;
		case 3:
			Equip_Shield[0].SetActive(false);
			Equip_Shield[1].SetActive(false);
			Equip_Shield[2].SetActive(false);
			Equip_Shield[3].SetActive(true);
			Equip_Shield[4].SetActive(false);
			Equip_Shield[5].SetActive(false);
			Equip_Shield[6].SetActive(false);
			Equip_Shield[7].SetActive(false);
			break;
		case 4:
			Equip_Shield[0].SetActive(false);
			Equip_Shield[1].SetActive(false);
			Equip_Shield[2].SetActive(false);
			Equip_Shield[3].SetActive(false);
			Equip_Shield[4].SetActive(true);
			Equip_Shield[5].SetActive(false);
			Equip_Shield[6].SetActive(false);
			Equip_Shield[7].SetActive(false);
			break;
		case 5:
			Equip_Shield[0].SetActive(false);
			Equip_Shield[1].SetActive(false);
			Equip_Shield[2].SetActive(false);
			Equip_Shield[3].SetActive(false);
			Equip_Shield[4].SetActive(false);
			Equip_Shield[5].SetActive(true);
			Equip_Shield[6].SetActive(false);
			Equip_Shield[7].SetActive(false);
			break;
		case 6:
			Equip_Shield[0].SetActive(false);
			Equip_Shield[1].SetActive(false);
			Equip_Shield[2].SetActive(false);
			Equip_Shield[3].SetActive(false);
			Equip_Shield[4].SetActive(false);
			Equip_Shield[5].SetActive(false);
			Equip_Shield[6].SetActive(true);
			Equip_Shield[7].SetActive(false);
			break;
		case 7:
			Equip_Shield[0].SetActive(false);
			Equip_Shield[1].SetActive(false);
			Equip_Shield[2].SetActive(false);
			Equip_Shield[3].SetActive(false);
			Equip_Shield[4].SetActive(false);
			Equip_Shield[5].SetActive(false);
			Equip_Shield[6].SetActive(false);
			Equip_Shield[7].SetActive(true);
			break;
		}
	}
}
	/// <summary>
	/// Refreshes both _iTotalJewel and its label. With no saved "jewel" key the cached value stays
	/// at 0, and since every price is above 0, each upgrade returns early.
	/// </summary>
	void update_jewel(){
		if(ES2.Exists("jewel")){
			_iTotalJewel = ES2.Load<int>("jewel");
			_tk2dTextJewel.text= _iTotalJewel.ToString();
			_tk2dTextJewel.Commit();
		}
	}
	/// <summary>
	/// Polled every frame. Escape starts loading ChoseMap, and loadAsync ignores repeats while its
	/// overlay is active. PlayerPrefs.GetInt returns 0 for a missing key, so the background audio
	/// stays muted until "sound" is set to a nonzero value.
	/// </summary>
	void Update () {	
		if(Input.GetKeyDown(KeyCode.Escape)){
			StartCoroutine(loadAsync("ChoseMap"));
		}
		if (PlayerPrefs.GetInt ("sound") == 0) {
			bg_audio.mute = true;
		} else {
			bg_audio.mute = false;
		}
	}
	/// <summary>
	/// Attached here and removed in OnDisable in matching pairs, so disabling and re-enabling the
	/// object never leaves a handler subscribed twice.
	/// </summary>
	void OnEnable()
	{
		tk2d_button_weapon.OnClick += click_button_weapon;
		tk2d_button_skill.OnClick += click_button_skill;
		tk2d_button_tower.OnClick += click_button_tower;
		// The coin and jewel buttons share one handler that opens the same panel.
		tk2d_button_increase_coin.OnClick+= click_increase_coin_jewel;
		tk2d_button_increase_jewel.OnClick+= click_increase_coin_jewel;
		button_next.OnClick+= click_button_next;			
		button_back.OnClick+= click_button_back;	
		button_ice.OnClick+= click_button_ice;	
		button_fire.OnClick+= click_button_fire;	
		button_light.OnClick+= click_button_light;	
		button_tower_info.OnClick+=click_button_tower_info;
		button_ice_upgrade.OnClick+= click_ice_upgrade;	
		button_fire_upgrade.OnClick+= click_fire_upgrade;	
		button_light_upgrade.OnClick+= click_light_upgrade;	
		button_tower_upgrade.OnClick+= click_tower_upgrade;	
		_tk2dAxes[0].OnClick += click_axe_0;
		_tk2dAxes[1].OnClick += click_axe_1;
		_tk2dAxes[2].OnClick += click_axe_2;
		_tk2dAxes[3].OnClick += click_axe_3;
		_tk2dAxes[4].OnClick += click_axe_4;
		_tk2dAxes[5].OnClick += click_axe_5;
		_tk2dAxes[6].OnClick += click_axe_6;
		_tk2dAxes[7].OnClick += click_axe_7;
		_tk2dShield[0].OnClick += click_shield_0;
		_tk2dShield[1].OnClick += click_shield_1;
		_tk2dShield[2].OnClick += click_shield_2;
		_tk2dShield[3].OnClick += click_shield_3;
		_tk2dShield[4].OnClick += click_shield_4;
		_tk2dShield[5].OnClick += click_shield_5;
		_tk2dShield[6].OnClick += click_shield_6;
		_tk2dShield[7].OnClick += click_shield_7;
	}
	void OnDisable()
	{
		tk2d_button_weapon.OnClick -= click_button_weapon;
		tk2d_button_skill.OnClick -= click_button_skill;
		tk2d_button_tower.OnClick -= click_button_tower;
		tk2d_button_increase_coin.OnClick-= click_increase_coin_jewel;
		tk2d_button_increase_jewel.OnClick-= click_increase_coin_jewel;
		button_next.OnClick-= click_button_next;			
		button_back.OnClick-= click_button_back;	
		button_ice.OnClick-= click_button_ice;	
		button_fire.OnClick-= click_button_fire;	
		button_light.OnClick-= click_button_light;	
		button_tower_info.OnClick-=click_button_tower_info;
		button_ice_upgrade.OnClick-= click_ice_upgrade;	
		button_fire_upgrade.OnClick-= click_fire_upgrade;	
		button_light_upgrade.OnClick-= click_light_upgrade;	
		button_tower_upgrade.OnClick-= click_tower_upgrade;	
		_tk2dAxes[0].OnClick -= click_axe_0;
		_tk2dAxes[1].OnClick -= click_axe_1;
		_tk2dAxes[2].OnClick -= click_axe_2;
		_tk2dAxes[3].OnClick -= click_axe_3;
		_tk2dAxes[4].OnClick -= click_axe_4;
		_tk2dAxes[5].OnClick -= click_axe_5;
		_tk2dAxes[6].OnClick -= click_axe_6;
		_tk2dAxes[7].OnClick -= click_axe_7;
		_tk2dShield[0].OnClick -= click_shield_0;
		_tk2dShield[1].OnClick -= click_shield_1;
		_tk2dShield[2].OnClick -= click_shield_2;
		_tk2dShield[3].OnClick -= click_shield_3;
		_tk2dShield[4].OnClick -= click_shield_4;
		_tk2dShield[5].OnClick -= click_shield_5;
		_tk2dShield[6].OnClick -= click_shield_6;
		_tk2dShield[7].OnClick -= click_shield_7;
	}
	void OnApplicationQuit()
	{
		
	}
	/// <summary>
	/// Each tab button sets its own icon to the press variant, resets the other two, and activates
	/// only its own tab among the four.
	/// </summary>
	void click_button_weapon(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Weapon Button");
		button_weapon.GetComponent<tk2dSprite>().SetSprite("icon vu khi press");
		button_skill.GetComponent<tk2dSprite>().SetSprite("icon skill");
		button_tower.GetComponent<tk2dSprite>().SetSprite("icon thanh");
		tabs[0].SetActive(true);
		tabs[1].SetActive(false);
		tabs [2].SetActive (false);
		tabs [3].SetActive (false);
	}
	void click_button_skill(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Skill Button");
		button_weapon.GetComponent<tk2dSprite>().SetSprite("icon vu khi");
		button_skill.GetComponent<tk2dSprite>().SetSprite("icon skill press");
		button_tower.GetComponent<tk2dSprite>().SetSprite("icon thanh");
		tabs[0].SetActive(false);
		tabs[1].SetActive(true);
		tabs [2].SetActive (false);
		tabs [3].SetActive (false);
	}
	void click_button_tower(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Tower Button");
		button_weapon.GetComponent<tk2dSprite>().SetSprite("icon vu khi");
		button_skill.GetComponent<tk2dSprite>().SetSprite("icon skill");
		button_tower.GetComponent<tk2dSprite>().SetSprite("icon thanh press");
		tabs[0].SetActive(false);
		tabs[1].SetActive(false);
		tabs [2].SetActive (true);
		tabs [3].SetActive (false);
	}
	/// <summary>
	/// Opens tab 3 without changing the three tab icons, then asks the object named Admob_Ads to
	/// run show_interstitial. DontRequireReceiver stops SendMessage from logging an error when
	/// nothing there has that method.
	/// </summary>
	void click_increase_coin_jewel(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Diamond Button");
		tabs[0].SetActive(false);
		tabs[1].SetActive(false);
		tabs[2].SetActive(false);
		tabs[3].SetActive(true);
		GameObject.Find("Admob_Ads").SendMessage("show_interstitial",SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Both navigation buttons go through loadAsync, which refuses to start a second load.
	/// </summary>
	void click_button_next(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Next Button");
		StartCoroutine(loadAsync("GamePlay"));
	}
	void click_button_back(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Back Button");
		StartCoroutine(loadAsync("ChoseMap"));
	}

	/// <summary>
	/// The loading overlay doubles as the busy flag: if it is already active the coroutine exits at
	/// once; otherwise it is shown and stays shown until the scene changes. Each pass yields one
	/// frame, because a bool is not a special yield instruction, and it rewrites the same fixed
	/// text, so no percentage is shown.
	/// </summary>
	IEnumerator loadAsync(string levelName){
		if(loading.activeSelf) yield break;
		loading.SetActive(true);
		AsyncOperation operation = Application.LoadLevelAsync(levelName);
		while(!operation.isDone){
			progress.text = "Loading...";
			progress.Commit();
			yield return operation.isDone;
		}
	}
	/// <summary>
	/// Synchronous alternative keyed by id: 1 loads GamePlay, 2 loads ChoseMap, and any other id
	/// does nothing. Unlike loadAsync it shows no overlay and has no repeat guard.
	/// </summary>
	void switch_scenes(int id){
		switch(id){
		case 1: Application.LoadLevel("GamePlay"); break;	
		case 2: Application.LoadLevel("ChoseMap"); break;	
		}
	}
	/// <summary>
	/// Indexes the ice tables with the saved level, which must be 0..5; Start ensures the key
	/// exists. The Skill fields are assigned before InfoSkill is instantiated at the origin. The
	/// fire and light handlers repeat these steps with their own keys and tables.
	/// </summary>
	void click_button_ice(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Ice Button");
		skill.Name = "ICE";
		skill.Icon = "skill ice";
		skill.Damage = _iIceDamage[ES2.Load<int>("ice_level_skill")];
		skill.MagicName = "FREEZE:";
		skill.MagicValue = _iIceFreeze[ES2.Load<int>("ice_level_skill")];
		skill.Delay = _iIceDelay[ES2.Load<int>("ice_level_skill")];
		Instantiate(InfoSkill, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_button_fire(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Fire Button");
		skill.Name = "FIRE";
		skill.Icon = "skill fire";
		skill.Damage = _iFireDamage[ES2.Load<int>("fire_level_skill")];
		skill.MagicName = "STUN:";
		skill.MagicValue = _iFireStun[ES2.Load<int>("fire_level_skill")];
		skill.Delay = _iFireDelay[ES2.Load<int>("fire_level_skill")];
		Instantiate(InfoSkill, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_button_light(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Light Button");
		skill.Name = "LIGHT";
		skill.Icon = "skill set";
		skill.Damage = _iLightDamage[ES2.Load<int>("light_level_skill")];
		skill.MagicName = "PARALYZE:";
		skill.MagicValue = _iLightParalyze[ES2.Load<int>("light_level_skill")];
		skill.Delay = _iLightDelay[ES2.Load<int>("light_level_skill")];
		Instantiate(InfoSkill, new Vector3(0,0,0), Quaternion.identity);
	}
	/// <summary>
	/// Below level 5 the upgrade line shows the next level's health. At level 5 it repeats the
	/// current value, so both lines read 600, which keeps the index inside the six-entry table.
	/// </summary>
	void click_button_tower_info(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Tower Info Button");
		towerUpgrade.Name = "TOWER";
		towerUpgrade.Icon = "thanh";
		towerUpgrade.HPCurrent = "HP CURRENT: "+_iTowerHeath[ES2.Load<int>("tower_level")];
		if(ES2.Load<int>("tower_level") < 5){
			towerUpgrade.HPUpgrade = "HP UPGRADE: "+_iTowerHeath[ES2.Load<int>("tower_level")+1];
		}else {
			towerUpgrade.HPUpgrade = "HP UPGRADE: "+_iTowerHeath[ES2.Load<int>("tower_level")];
		}
		Instantiate(this.InfoTower, new Vector3(0,0,0), Quaternion.identity);
	}
	/// <summary>
	/// Rereads balance and level from ES2. Example: level 2 with 10 jewels passes the check (price
	/// 8), lights _gIceLevel[2], saves level 3, relabels the price to 12 and saves a balance of 2.
	/// At level 5 the check runs against 20, but the i &lt; 5 block is skipped, so nothing changes.
	/// </summary>
	void click_ice_upgrade(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Ice Upgrade Button");
		update_jewel();
		int i = ES2.Load<int>("ice_level_skill");
		if(_iTotalJewel < _iSkillPrice[i]){
			return;
		}
		// Each case lights the marker whose index equals the current level, then saves the next
		// level.
		if(i < 5){
			switch(i){
			case 0:
				_gIceLevel[0].SetActive(true);
				ES2.Save<int>(i+1, "ice_level_skill");
				break;
			case 1:
				_gIceLevel[1].SetActive(true);
				ES2.Save<int>(i+1, "ice_level_skill");
				break;
			case 2:
				_gIceLevel[2].SetActive(true);
				ES2.Save<int>(i+1, "ice_level_skill");
				break;
			case 3:
				_gIceLevel[3].SetActive(true);
				ES2.Save<int>(i+1, "ice_level_skill");
				break;
			case 4:
				_gIceLevel[4].SetActive(true);
				ES2.Save<int>(i+1, "ice_level_skill");
				break;
			case 5:
				break;
			default: break;
			}
			// The label moves to the next price only while the old level is below 4. After going
			// from 4 to 5 it keeps showing _iSkillPrice[4], which equals _iSkillPrice[5] (20).
			if(i < 4){
				_tk2dTextPriceUpgrade[0].text = _iSkillPrice[i+1].ToString();
				_tk2dTextPriceUpgrade[0].Commit();
			}
			// The charge is the price of the level being left, so going from 0 to 1 costs 3.
			_iTotalJewel = _iTotalJewel - _iSkillPrice[i];
			ES2.Save<int>(_iTotalJewel, "jewel");
			// SendMessage calls update_jewel on every MonoBehaviour on this GameObject, including
			// this one, which rereads the saved balance and refreshes the label.
			SendMessage("update_jewel");
		}
	}
	/// <summary>
	/// Same flow as click_ice_upgrade with the fire key, the fire markers and price label 1.
	/// </summary>
	void click_fire_upgrade(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Fire Upgrade Button");
		update_jewel();
		int i = ES2.Load<int>("fire_level_skill");
		if(_iTotalJewel < _iSkillPrice[i]){
			return;
		}
		if(i < 5){
			switch(i){
			case 0:
				_gFireLevel[0].SetActive(true);
				ES2.Save<int>(i+1, "fire_level_skill");
				break;
			case 1:
				_gFireLevel[1].SetActive(true);
				ES2.Save<int>(i+1, "fire_level_skill");
				break;
			case 2:
				_gFireLevel[2].SetActive(true);
				ES2.Save<int>(i+1, "fire_level_skill");
				break;
			case 3:
				_gFireLevel[3].SetActive(true);
				ES2.Save<int>(i+1, "fire_level_skill");
				break;
			case 4:
				_gFireLevel[4].SetActive(true);
				ES2.Save<int>(i+1, "fire_level_skill");
				break;
			case 5:
				break;
			default: break;
			}
			if(i < 4){
				_tk2dTextPriceUpgrade[1].text = _iSkillPrice[i+1].ToString();
				_tk2dTextPriceUpgrade[1].Commit();
			}
			_iTotalJewel = _iTotalJewel - _iSkillPrice[i];
			ES2.Save<int>(_iTotalJewel, "jewel");
			SendMessage("update_jewel");
		}
	}
	/// <summary>
	/// Same flow with the light key, the light markers and price label 2.
	/// </summary>
	void click_light_upgrade(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Light Upgrade Button");
		update_jewel();
		int i = ES2.Load<int>("light_level_skill");
		if(_iTotalJewel < _iSkillPrice[i]){
			return;
		}
		if(i < 5){
			switch(i){
			case 0:
				_gLightLevel[0].SetActive(true);
				ES2.Save<int>(i+1, "light_level_skill");
				break;
			case 1:
				_gLightLevel[1].SetActive(true);
				ES2.Save<int>(i+1, "light_level_skill");
				break;
			case 2:
				_gLightLevel[2].SetActive(true);
				ES2.Save<int>(i+1, "light_level_skill");
				break;
			case 3:
				_gLightLevel[3].SetActive(true);
				ES2.Save<int>(i+1, "light_level_skill");
				break;
			case 4:
				_gLightLevel[4].SetActive(true);
				ES2.Save<int>(i+1, "light_level_skill");
				break;
			case 5:
				break;
			default: break;
			}
			if(i < 4){
				_tk2dTextPriceUpgrade[2].text = _iSkillPrice[i+1].ToString();
				_tk2dTextPriceUpgrade[2].Commit();
			}
			_iTotalJewel = _iTotalJewel - _iSkillPrice[i];
			ES2.Save<int>(_iTotalJewel, "jewel");
			SendMessage("update_jewel");
		}
	}
	/// <summary>
	/// Same flow with _iTowerPrice and label 3. For example, level 0 costs 4, the label moves to 7
	/// and the saved level becomes 1.
	/// </summary>
	void click_tower_upgrade(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Tower Upgrade Button");
		update_jewel();
		int i = ES2.Load<int>("tower_level");
		if(_iTotalJewel < _iTowerPrice[i]){
			return;
		}
		if(i < 5){
			switch(i){
			case 0:
				_gTowerLevel[0].SetActive(true);
				ES2.Save<int>(i+1, "tower_level");
				break;
			case 1:
				_gTowerLevel[1].SetActive(true);
				ES2.Save<int>(i+1, "tower_level");
				break;
			case 2:
				_gTowerLevel[2].SetActive(true);
				ES2.Save<int>(i+1, "tower_level");
				break;
			case 3:
				_gTowerLevel[3].SetActive(true);
				ES2.Save<int>(i+1, "tower_level");
				break;
			case 4:
				_gTowerLevel[4].SetActive(true);
				ES2.Save<int>(i+1, "tower_level");
				break;
			case 5:
				break;
			default: break;
			}
			if(i < 4){
				_tk2dTextPriceUpgrade[3].text = _iTowerPrice[i+1].ToString();
				_tk2dTextPriceUpgrade[3].Commit();
			}
			_iTotalJewel = _iTotalJewel - _iTowerPrice[i];
			ES2.Save<int>(_iTotalJewel, "jewel");
			SendMessage("update_jewel");
		}
	}

	/// <summary>
	/// Fills the Item component with the slot's sprite id, stat label, name, index, stat value and
	/// price. Buy is set only while the slot is -1. The InfoItem prefab is then loaded from
	/// Resources and instantiated at the origin. The other axe handlers differ only in slot, name
	/// and attack, which rises by 2 per slot (3 to 17).
	/// </summary>
	void click_axe_0(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Axe0 Button");
		item.Id = _gAxeGraphics[0].GetComponent<tk2dSprite>().spriteId;
		item.Support = "ATTACK: ";
		item.name = "STONE AXE";
		item.Index = 0;
		item.Damage = 3;
		item.Price = _iAxePrice[0];
		if(_iBuyAxes[0] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		// The prefab is loaded again on each click rather than cached in a field.
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_axe_1(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Axe1 Button");
		item.Id = _gAxeGraphics[1].GetComponent<tk2dSprite>().spriteId;
		item.Support = "ATTACK: ";
		item.name = "BRONZE AXE";
		item.Index = 1;
		item.Damage = 5;
		item.Price = _iAxePrice[1];
		if(_iBuyAxes[1] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_axe_2(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Axe2 Button");
		item.Id = _gAxeGraphics[2].GetComponent<tk2dSprite>().spriteId;
		item.Support = "ATTACK: ";
		item.name = "SILVER AXE";
		item.Index = 2;
		item.Damage = 7;
		item.Price = _iAxePrice[2];
		if(_iBuyAxes[2] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_axe_3(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Axe3 Button");
		item.Id = _gAxeGraphics[3].GetComponent<tk2dSprite>().spriteId;
		item.Support = "ATTACK: ";
		item.name = "GOLDEN AXE";
		item.Index = 3;
		item.Damage = 9;
		item.Price = _iAxePrice[3];
		if(_iBuyAxes[3] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_axe_4(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Axe4 Button");
		item.Id = _gAxeGraphics[4].GetComponent<tk2dSprite>().spriteId;
		item.Support = "ATTACK: ";
		item.name = "DIAMOND AXE";
		item.Index = 4;
		item.Damage = 11;
		item.Price = _iAxePrice[4];
		if(_iBuyAxes[4] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_axe_5(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Axe5 Button");
		item.Id = _gAxeGraphics[5].GetComponent<tk2dSprite>().spriteId;
		item.Support = "ATTACK: ";
		item.name = "TITAN AXE";
		item.Index = 5;
		item.Damage = 13;
		item.Price = _iAxePrice[5];
		if(_iBuyAxes[5] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_axe_6(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Axe6 Button");
		item.Id = _gAxeGraphics[6].GetComponent<tk2dSprite>().spriteId;
		item.Support = "ATTACK: ";
		item.name = "PLATIN AXE";
		item.Index = 6;
		item.Damage = 15;
		item.Price = _iAxePrice[6];
		if(_iBuyAxes[6] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_axe_7(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Axe7 Button");
		item.Id = _gAxeGraphics[7].GetComponent<tk2dSprite>().spriteId;
		item.Support = "ATTACK: ";
		item.name = "AXE OF DEATH";
		item.Index = 7;
		item.Damage = 17;
		item.Price = _iAxePrice[7];
		if(_iBuyAxes[7] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	/// <summary>
	/// Shields reuse the same Item fields with a DEFENSE label and Damage carrying the defense
	/// value. Index is the slot plus 8, so axes and shields share one 0..15 range.
	/// </summary>
	void click_shield_0(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Shield0 Button");
		item.Id = _gShielGraphics[0].GetComponent<tk2dSprite>().spriteId;
		item.Support = "DEFENSE: ";
		item.name = "STONE SHIELD";
		item.Index = 8;
		item.Damage = 5;
		item.Price = _iShieldPrice[0];
		if(_iBuyShields[0] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_shield_1(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Shield1 Button");
		item.Id = _gShielGraphics[1].GetComponent<tk2dSprite>().spriteId;
		item.Support = "DEFENSE: ";
		item.name = "BRONZE SHIELD";
		item.Index = 9;
		item.Damage = 7;
		item.Price = _iShieldPrice[1];
		if(_iBuyShields[1] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_shield_2(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Shield2 Button");
		item.Id = _gShielGraphics[2].GetComponent<tk2dSprite>().spriteId;
		item.Support = "DEFENSE: ";
		item.name = "SILVER SHIELD";
		item.Index = 10;
		item.Damage = 9;
		item.Price = _iShieldPrice[2];
		if(_iBuyShields[2] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_shield_3(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Shield3 Button");
		item.Id = _gShielGraphics[3].GetComponent<tk2dSprite>().spriteId;
		item.Support = "DEFENSE: ";
		item.name = "GOLDEN SHIELD";
		item.Index = 11;
		item.Damage = 12;
		item.Price = _iShieldPrice[3];
		if(_iBuyShields[3] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_shield_4(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Shield4 Button");
		item.Id = _gShielGraphics[4].GetComponent<tk2dSprite>().spriteId;
		item.Support = "DEFENSE: ";
		item.name = "DIAMOND SHIELD";
		item.Index = 12;
		item.Damage = 15;
		item.Price = _iShieldPrice[4];
		if(_iBuyShields[4] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}		
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_shield_5(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Shield5 Button");
		item.Id = _gShielGraphics[5].GetComponent<tk2dSprite>().spriteId;
		item.Support = "DEFENSE: ";
		item.name = "TITAN SHIELD";
		item.Index = 13;
		item.Damage = 18;
		item.Price = _iShieldPrice[5];
		if(_iBuyShields[5] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}		
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	void click_shield_6(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Shield6 Button");
		item.Id = _gShielGraphics[6].GetComponent<tk2dSprite>().spriteId;
		item.Support = "DEFENSE: ";
		item.name = "PLATIN SHIELD";
		item.Index = 14;
		item.Damage = 21;
		item.Price = _iShieldPrice[6];
		if(_iBuyShields[6] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
	/// <summary>
	/// Last shield: Index 15, defense 25, price _iShieldPrice[7] = 18999.
	/// </summary>
	void click_shield_7(){
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Click", "Shield7 Button");
		item.Id = _gShielGraphics[7].GetComponent<tk2dSprite>().spriteId;
		item.Support = "DEFENSE: ";
		item.name = "SHIELD OF DEATH";
		item.Index = 15;
		item.Damage = 25;
		item.Price = _iShieldPrice[7];
		if(_iBuyShields[7] == -1)
		{
			item.Buy = true;
		}else
		{
			item.Buy = false;
		}
		var info = Resources.Load<GameObject>("InfoItem");
		Instantiate(info, new Vector3(0,0,0), Quaternion.identity);
	}
}
