// Host data: the prefabs that the scenes point at and that Resources.Load finds, as Unity's asset files would
// hold them. No rule of the game lives here.
using UnityEngine;

/// <summary>
/// Register adds three prefabs under Resources keys; InfoSkill and InfoTower are public builders
/// that Scenes.Shop calls and hands straight to ShopController instead.
/// </summary>
static class Prefabs
{
	// The prefabs under Resources/, registered once at the start.
	public static void Register()
	{
		star star = Make.Add<star>("star");
		// The star carries a tk2dSprite with no sprite set.
		star.gameObject.AddComponent<tk2dSprite>();
		Resources.Add("star", Engine.Prefab(star.gameObject));
		Resources.Add("InfoItem", InfoItem());
		Resources.Add("PopupMessage", PopupMessage());
	}

	static GameObject InfoItem()
	{
		InfoItemController info = Make.Add<InfoItemController>("InfoItem");
		// Each info panel has a hidden "bang" backdrop at its centre, an icon at (-2, 1) with no
		// sprite yet, and empty texts.
		info.plane = Make.Sprite("plane", info.gameObject, "bang", 0, 0, false).gameObject;
		info.icon = Make.Sprite("icon", info.gameObject, "", -2, 1);
		info.txt_name = Make.Text("txt_name", info.gameObject, "", 0, 2);
		info.txt_support = Make.Text("txt_support", info.gameObject, "", 0, 1);
		info.txt_damage = Make.Text("txt_damage", info.gameObject, "", 1.5f, 1);
		info.txt_price = Make.Text("txt_price", info.gameObject, "", 0, 0);
		info.exit = Make.Button("exit", info.gameObject, 3, 2);
		// buy and equip share the spot (0, -2) and both start inactive; gBuy and gEquip hold their
		// GameObjects alongside the tk2dUIItems.
		info.buy = Make.Button("buy", info.gameObject, 0, -2, null, false);
		info.gBuy = info.buy.gameObject;
		info.equip = Make.Button("equip", info.gameObject, 0, -2, null, false);
		info.gEquip = info.equip.gameObject;
		return Engine.Prefab(info.gameObject);
	}

	static GameObject PopupMessage()
	{
		PopupMessage popup = Make.Add<PopupMessage>("PopupMessage");
		popup.message = Make.Text("message", popup.gameObject);
		// The exit button sits at (2, 1) over the message text.
		popup.btn_exit = Make.Button("exit", popup.gameObject, 2, 1);
		return Engine.Prefab(popup.gameObject);
	}

	public static GameObject InfoSkill()
	{
		InfoSkillController info = Make.Add<InfoSkillController>("InfoSkill");
		info.plane = Make.Sprite("plane", info.gameObject, "bang", 0, 0, false).gameObject;
		info.icon = Make.Sprite("icon", info.gameObject, "", -2, 1);
		info.txt_name = Make.Text("txt_name", info.gameObject, "", 0, 2);
		info.txt_damage = Make.Text("txt_damage", info.gameObject, "", 0, 1);
		info.txt_magic_name = Make.Text("txt_magic_name", info.gameObject, "", 0, 0.5f);
		info.txt_magic_value = Make.Text("txt_magic_value", info.gameObject, "", 0, 0);
		info.txt_delay = Make.Text("txt_delay", info.gameObject, "", 0, -0.5f);
		// ok sits at the bottom and exit at the top right, the same as in InfoTower.
		info.button_ok = Make.Button("ok", info.gameObject, 0, -2);
		info.button_exit = Make.Button("exit", info.gameObject, 3, 2);
		return Engine.Prefab(info.gameObject);
	}

	public static GameObject InfoTower()
	{
		InfoTower info = Make.Add<InfoTower>("InfoTower");
		info.plane = Make.Sprite("plane", info.gameObject, "bang", 0, 0, false).gameObject;
		info.icon = Make.Sprite("icon", info.gameObject, "", -2, 1);
		info.txt_name = Make.Text("txt_name", info.gameObject, "", 0, 2);
		info.txt_current_hp = Make.Text("txt_current_hp", info.gameObject, "", 0, 1);
		info.txt_upgrade_hp = Make.Text("txt_upgrade_hp", info.gameObject, "", 0, 0);
		info.button_ok = Make.Button("ok", info.gameObject, 0, -2);
		info.button_exit = Make.Button("exit", info.gameObject, 3, 2);
		return Engine.Prefab(info.gameObject);
	}
}
