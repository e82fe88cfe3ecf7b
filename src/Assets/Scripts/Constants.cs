/*
 * Holds state shared across scenes in static fields, and the key strings for saved data.
 * KEY_CURRENT_STAGE, KEY_UNLOCK_STAGE and KEY_STAR match the literal keys ChoseMapController reads
 * and writes. Coin adds to _iTotalCoin and displays it.
 */
using UnityEngine;

public class Constants {
	public static bool _bFinishStage = false;
	
	public const string KEY_AXES_BUY 					= "_iArrBuyAxes";
	public const string KEY_AXES_EQUIP 					= "_iArrEquipAxes";

	public const string KEY_SHIELDS_BUY 				= "_iArrBuyShields";
	public const string KEY_SHIELDS_EQUIP 				= "_iArrEquipShields";

	public const string KEY_CURRENT_STAGE 				= "current_stage";
	public const string KEY_UNLOCK_STAGE 				= "unlock_stage";

	public const string KEY_AXE_INDEX 					= "_iAxeIndex";
	public const string KEY_SHIELD_INDEX 				= "_iShieldIndex";
	
	public const string KEY_ICE_LEVEL_SKILL				= "ice_level_skill";
	public const string KEY_FIRE_LEVEL_SKILL			= "fire_level_skill";
	public const string KEY_LIGHT_LEVEL_SKILL			= "light_level_skill";
	
	public const string KEY_TOWER_LEVEL					= "tower_level";
	
	public const string KEY_STAR						= "star";
	
	public const string KEY_COIN						= "coin";
	public const string KEY_JEWEL						= "jewel";
	
	public static bool _bOnDrag;
	/// <summary>
	/// Running coin total; Coin.setCoin adds to it and Coin.UpdateCoin shows it.
	/// </summary>
	public static int  _iTotalCoin;
	
}
