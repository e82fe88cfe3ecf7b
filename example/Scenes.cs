// Host data: the scenes Menu, ChoseMap, Shop and GamePlay as Unity's scene files would hold them, with the public
// fields wired as the Inspector would. No rule of the game lives here.
using UnityEngine;

/// <summary>
/// Each method builds one scene: a camera, the scene's controller and the objects its public fields
/// point at.
/// </summary>
static class Scenes
{
	public static void Menu()
	{
		GameObject camera = Make.Camera();
		MenuController menu = Make.Add<MenuController>("MenuController");
		// The music source sits on the camera, and the controller keeps it as bg_audio.
		menu.bg_audio = camera.AddComponent<AudioSource>();
		menu.eyes = Make.Sprite("eyes", null, "mat", -2, 1.5f).gameObject;
		// Each menu button is stored twice, as its tk2dUIItem and as that item's GameObject.
		menu.tk2dPlay = Make.Button("play", null, 0, -1);
		menu.play = menu.tk2dPlay.gameObject;
		menu.tk2dRate = Make.Button("rate", null, -2, -3);
		menu.rate = menu.tk2dRate.gameObject;
		menu.tk2dInfo = Make.Button("info", null, 2, -3);
		menu.info = menu.tk2dInfo.gameObject;
		menu.go = Make.Sprite("go", null, "hero tower", 0, 2).gameObject;
		menu.loading = Make.Loading(null, out menu.progress);
		// The info table starts hidden, and its text child appears along with it.
		menu.info_table = Make.Sprite("info_table", null, "bang info", 2, -2.5f, false).gameObject;
		Make.Text("info_text", menu.info_table, "Hero Tower: defend the tower from the pigs");
		Make.Add<ShowUIFPS>("FPS");
	}

	public static void ChoseMap()
	{
		GameObject camera = Make.Camera();
		ChoseMapController map = Make.Add<ChoseMapController>("ChoseMapController");
		map.bg_audio = camera.AddComponent<AudioSource>();
		map.loading = Make.Loading(null, out map.progress);
		// The light effect is made into a prefab rather than placed in the scene.
		map.light_map_effect = Engine.Prefab(Make.Sprite("light_map_effect", null, "anh sang").gameObject);
		map.maps = new GameObject[0];
		map.scroll = Make.Add<tk2dUIScrollableArea>("scroll");
		// Twenty stage buttons form two pages of ten, with x = -6 + (i % 10) * 1.4 + (i / 10) *
		// 16, so i 0 sits at -6, i 9 at 6.6 and i 10 at 10; y is -1 for even i and 1 for odd.
		map._gStage = Make.Array(20, i =>
		{
			tk2dUIItem stage = Make.Button("_gStage" + i, map.scroll.gameObject, -6 + i % 10 * 1.4f + i / 10 * 16, i % 2 == 0 ? -1 : 1, "la co khoa");
			// Every stage starts with its collider disabled and the sprite "la co khoa".
			stage.GetComponent<Collider>().enabled = false;
			return stage.gameObject;
		});
		map.btn_next = Make.Button("btn_next", null, 7, -4);
		map.btn_prev = Make.Button("btn_prev", null, -7, -4);
	}

	public static void Shop()
	{
		GameObject camera = Make.Camera();
		// Item, Skill and TowerUpgrade share the camera object with ShopController.
		camera.AddComponent<Item>();
		camera.AddComponent<Skill>();
		camera.AddComponent<TowerUpgrade>();
		ShopController shop = camera.AddComponent<ShopController>();
		shop.bg_audio = camera.AddComponent<AudioSource>();
		// The info panels come from Prefabs.InfoSkill and Prefabs.InfoTower, built here rather
		// than looked up in Resources.
		shop.InfoSkill = Prefabs.InfoSkill();
		shop.InfoTower = Prefabs.InfoTower();
		shop.loading = Make.Loading(null, out shop.progress);
		shop._tk2dTextCoin = Make.Text("_tk2dTextCoin", null, "0", -3, 4);
		shop._tk2dTextJewel = Make.Text("_tk2dTextJewel", null, "0", 0, 4);

		shop.tk2d_button_weapon = Make.Button("button_weapon", null, -7, 2, "icon vu khi");
		// Each tab button's tk2dSprite is also kept, next to its tk2dUIItem.
		shop.button_weapon = shop.tk2d_button_weapon.GetComponent<tk2dSprite>();
		shop.tk2d_button_skill = Make.Button("button_skill", null, -7, 0, "icon skill");
		shop.button_skill = shop.tk2d_button_skill.GetComponent<tk2dSprite>();
		shop.tk2d_button_tower = Make.Button("button_tower", null, -7, -2, "icon thanh");
		shop.button_tower = shop.tk2d_button_tower.GetComponent<tk2dSprite>();
		shop.tk2d_button_increase_coin = Make.Button("tk2d_button_increase_coin", null, -2, 4, "cong");
		shop.tk2d_button_increase_jewel = Make.Button("tk2d_button_increase_jewel", null, 1, 4, "cong");
		shop.button_next = Make.Button("button_next", null, 7, -4);
		shop.button_back = Make.Button("button_back", null, -7, -4);

		// Four hidden tabs: 0 weapons, 1 skills, 2 tower, 3 store.
		shop.tabs = Make.Array(4, i => Make.Obj("tabs" + i, null, 0, 0, false));
		GameObject weapons = shop.tabs[0];
		// Axe slots form two rows of four with x = -4 + (i % 4) * 2 and y = 2 - (i / 4) * 1.5, so
		// slot 5 is at (-2, 0.5); shields use the same columns starting from y -1.
		shop._gAxes = Make.Array(8, i => Make.Button("_gAxes" + i, weapons, -4 + i % 4 * 2, 2 - i / 4 * 1.5f, "o vu khi").gameObject);
		shop._gShields = Make.Array(8, i => Make.Button("_gShields" + i, weapons, -4 + i % 4 * 2, -1 - i / 4 * 1.5f, "o vu khi").gameObject);
		// Each slot's graphic, price text, lock and hidden equip mark are children of that slot at
		// the same index.
		shop._gAxeGraphics = Make.Array(8, i => Make.Sprite("_gAxeGraphics" + i, shop._gAxes[i], "riu " + (i + 1)).gameObject);
		shop._gShielGraphics = Make.Array(8, i => Make.Sprite("_gShielGraphics" + i, shop._gShields[i], "khien " + (i + 1)).gameObject);
		shop._tk2dTextAxePrice = Make.Array(8, i => Make.Text("_tk2dTextAxePrice" + i, shop._gAxes[i], "", 0, -0.5f));
		shop._tk2dTextShieldPrice = Make.Array(8, i => Make.Text("_tk2dTextShieldPrice" + i, shop._gShields[i], "", 0, -0.5f));
		shop.Block_Axe = Make.Array(8, i => Make.Sprite("Block_Axe" + i, shop._gAxes[i], "khoa").gameObject);
		shop.Equip_Axe = Make.Array(8, i => Make.Sprite("Equip_Axe" + i, shop._gAxes[i], "equip", 0.3f, 0.3f, false).gameObject);
		shop.Block_Shield = Make.Array(8, i => Make.Sprite("Block_Shield" + i, shop._gShields[i], "khoa").gameObject);
		shop.Equip_Shield = Make.Array(8, i => Make.Sprite("Equip_Shield" + i, shop._gShields[i], "equip", 0.3f, 0.3f, false).gameObject);

		GameObject skills = shop.tabs[1];
		shop.button_ice = Make.Button("button_ice", skills, -3, 2, "skill ice");
		shop.button_fire = Make.Button("button_fire", skills, -3, 0, "skill fire");
		shop.button_light = Make.Button("button_light", skills, -3, -2, "skill set");
		shop.button_ice_upgrade = Make.Button("button_ice_upgrade", skills, 4, 2, "nang cap");
		shop.button_fire_upgrade = Make.Button("button_fire_upgrade", skills, 4, 0, "nang cap");
		shop.button_light_upgrade = Make.Button("button_light_upgrade", skills, 4, -2, "nang cap");
		shop._gIceLevel = Levels("_gIceLevel", skills, 2);
		shop._gFireLevel = Levels("_gFireLevel", skills, 0);
		shop._gLightLevel = Levels("_gLightLevel", skills, -2);
		GameObject tower = shop.tabs[2];
		shop.button_tower_info = Make.Button("button_tower_info", tower, -3, 0, "thanh");
		shop.button_tower_upgrade = Make.Button("button_tower_upgrade", tower, 4, 0, "nang cap");
		shop._gTowerLevel = Levels("_gTowerLevel", tower, 0);
		// Upgrade price texts come in the order ice, fire, light, tower, each a child of its
		// upgrade button.
		shop._tk2dTextPriceUpgrade = new[] {
			Make.Text("_tk2dTextPriceUpgrade0", shop.button_ice_upgrade.gameObject), Make.Text("_tk2dTextPriceUpgrade1", shop.button_fire_upgrade.gameObject),
			Make.Text("_tk2dTextPriceUpgrade2", shop.button_light_upgrade.gameObject), Make.Text("_tk2dTextPriceUpgrade3", shop.button_tower_upgrade.gameObject) };

		// PayStore sits on the store tab, with three coin packs and three gem packs at x -4, 0 and
		// 4.
		PayStore store = shop.tabs[3].AddComponent<PayStore>();
		store.logo = Make.Sprite("logo", shop.tabs[3], "logo store", 0, 3).gameObject;
		store.coins = Make.Array(3, i => Make.Button("coins" + i, shop.tabs[3], -4 + i * 4, 1, "goi xu " + (i + 1)));
		store.gems = Make.Array(3, i => Make.Button("gems" + i, shop.tabs[3], -4 + i * 4, -2, "goi ngoc " + (i + 1)));
		store._tk2dTextCoin = Make.Text("_tk2dTextCoin", shop.tabs[3], "", -3, 3);
		store._tk2dTextJewel = Make.Text("_tk2dTextJewel", shop.tabs[3], "", 3, 3);

		SoundManager();
		Make.Add<Admob_Ads>("Admob_Ads");
	}

	/// <summary>
	/// Creates five hidden "level" sprites at x = -1 + i * 0.8, that is -1, -0.2, 0.6, 1.4 and 2.2.
	/// </summary>
	static GameObject[] Levels(string name, GameObject parent, float y)
	{
		return Make.Array(5, i => Make.Sprite(name + i, parent, "level", -1 + i * 0.8f, y, false).gameObject);
	}

	/// <summary>
	/// Gives each public field of SoundManager a clip named after that field.
	/// </summary>
	public static void SoundManager()
	{
		SoundManager sound = Make.Add<SoundManager>("SoundManager");
		foreach (System.Reflection.FieldInfo field in typeof(SoundManager).GetFields())
			field.SetValue(sound, Make.Clip(field.Name));
	}
}
