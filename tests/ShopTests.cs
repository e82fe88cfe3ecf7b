// The shop's equipment, skills and tower, tabs and pay store, through the start's scenes.
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
	[Fact]
	public void FirstVisitOwnsStoneAxeAndShieldThenBuysAndEquips()
	{
		// The first shop visit writes the starting items: slot 0 of each array is 1, the rest -1,
		// and axe 0 is equipped.
		ToShop();
		Assert.Equal(new[] { 1, -1, -1, -1, -1, -1, -1, -1 }, SavedArray("_iArrBuyAxes"));
		Assert.Equal(new[] { 1, -1, -1, -1, -1, -1, -1, -1 }, SavedArray("_iArrEquipShields"));
		Assert.Equal(0, Saved("_iAxeIndex"));
		Assert.NotNull(Find("Equip_Axe0"));
		Assert.Null(Find("Block_Axe0"));

		// Selecting an item fills the detail panel; buying with no coin plays no success sound and
		// leaves the slot at -1.
		Run("click _gAxes2");
		Assert.Equal("SILVER AXE", Text("txt_name"));
		Assert.Equal("ATTACK: ", Text("txt_support"));
		Assert.Equal("+7", Text("txt_damage"));
		Assert.Equal("5999", Text("txt_price"));
		Assert.Equal("riu 3", Sprite("icon"));
		Assert.DoesNotContain("Sound: audio_buy_success", Run("click buy"));
		Assert.Equal(-1, SavedArray("_iArrBuyAxes")[2]);
		// The panel is reopened after coin is saved; the buy then costs 20000 - 5999 = 14001 left,
		// and the bought slot holds its index plus one, here 3.
		ES2.Save(20000, "coin");
		Run("click exit", "click _gAxes2");
		Assert.Contains("Sound: audio_buy_success", Run("click buy"));
		Assert.Equal(3, SavedArray("_iArrBuyAxes")[2]);
		Assert.Equal(14001, Saved("coin"));
		Assert.Equal("14001", Text("_tk2dTextCoin"));
		Assert.Null(Find("Block_Axe2"));
		// Equipping moves the equip mark from axe 0 to axe 2 and saves the index.
		Run("click equip");
		Assert.Equal(2, Saved("_iAxeIndex"));
		Assert.NotNull(Find("Equip_Axe2"));
		Assert.Null(Find("Equip_Axe0"));

		Run("click _gShields3");
		Assert.Equal(" +12%", Text("txt_damage"));
		Run("click buy", "click equip");
		Assert.Equal(3, Saved("_iShieldIndex"));
		Assert.Equal(4, SavedArray("_iArrEquipShields")[3]);
		// Shield 3 and axe 1 cost 11998 together, leaving 2003; the trip back to the map and in
		// again shows the arrays were saved, with the equip array still marking axe 0 beside axe 2
		// and leaving the bought axe 1 at -1.
		Run("click _gAxes1", "click buy", "click exit", "click button_back", "wait 1.5", "click _gStage0", "wait 0.5");
		Assert.Equal(2003, Saved("coin"));
		Assert.Equal(new[] { 1, 2, 3, -1, -1, -1, -1, -1 }, SavedArray("_iArrBuyAxes"));
		Assert.Equal(new[] { 1, -1, 3, -1, -1, -1, -1, -1 }, SavedArray("_iArrEquipAxes"));
	}

	[Fact]
	public void HighTiersNeedTheirLevel()
	{
		// Tiers are gated by current_stage: axe 5 needs 10 and shield 6 needs 15, and a refused
		// buy takes no coin and shows no equip button.
		ES2.Save(30000, "coin");
		ToShop();
		Run("click _gAxes5", "click buy");
		Assert.Equal("Require 10 level!!!", Text("message"));
		Assert.Equal(-1, SavedArray("_iArrBuyAxes")[5]);
		Assert.Equal(30000, Saved("coin"));
		Assert.Null(Find("equip"));
		Run("click exit", "click _gShields6", "click buy");
		Assert.Equal("Require 15 level!!!", Text("message"));
		Run("click exit");

		// At stage 11, axe 4 sells for 30000 - 20001 = 9999, while shield 6 is still refused.
		ES2.Save(11, "current_stage");
		Run("click _gAxes4", "click buy", "click _gShields6", "click buy");
		Assert.Equal(5, SavedArray("_iArrBuyAxes")[4]);
		Assert.Equal("Require 15 level!!!", Text("message"));
		Assert.Equal(-1, SavedArray("_iArrBuyShields")[6]);
		Assert.Equal(20001, Saved("coin"));
	}

	[Fact]
	public void SkillInfoAndUpgradesFollowTheSavedLevel()
	{
		// Two jewels buy no skill level; fire at level 0 shows damage 5, stun 1, delay 30.
		ES2.Save(2, "jewel");
		ToShop();
		Run("click button_skill", "click button_fire");
		Assert.Equal("FIRE", Text("txt_name"));
		Assert.Equal("5", Text("txt_damage"));
		Assert.Equal("STUN:", Text("txt_magic_name"));
		Assert.Equal("1", Text("txt_magic_value"));
		Assert.Equal("30", Text("txt_delay"));
		Run("click ok", "click button_fire_upgrade", "click button_ice_upgrade", "click button_light_upgrade");
		Assert.Equal(0, Saved("fire_level_skill") + Saved("ice_level_skill") + Saved("light_level_skill"));
		Assert.Equal(2, Saved("jewel"));
		// From 54 jewels, four fire levels cost 28, leaving 26; the level marks count from 0, so
		// level 4 shows _gFireLevel3.
		ES2.Save(54, "jewel");
		for (int i = 0; i < 4; i++) Run("click button_fire_upgrade");
		Assert.Equal(4, Saved("fire_level_skill"));
		Assert.Equal("26", Text("_tk2dTextJewel"));
		Assert.NotNull(Find("_gFireLevel3"));
		Assert.Null(Find("_gFireLevel4"));
		Assert.Equal("20", Text("_tk2dTextPriceUpgrade1"));
		// The fifth level costs the shown 20, leaving 6, and the next click leaves fire at 5; ice
		// and light then take 3 each for their first level, and their second clicks find no
		// jewels.
		Run("click button_fire_upgrade", "click button_fire_upgrade");
		Assert.Equal(5, Saved("fire_level_skill"));
		Assert.NotNull(Find("_gFireLevel4"));
		Run("click button_ice_upgrade", "click button_light_upgrade", "click button_ice_upgrade", "click button_light_upgrade");
		Assert.Equal(1, Saved("ice_level_skill"));
		Assert.Equal(1, Saved("light_level_skill"));
		Assert.Equal(0, Saved("jewel"));
		// Fire at level 5 shows damage 40, stun 2, delay 25; ice and light at level 1 show freeze
		// 5 and paralyze 1.
		Run("click button_fire");
		Assert.Equal("40", Text("txt_damage"));
		Assert.Equal("STUN:", Text("txt_magic_name"));
		Assert.Equal("2", Text("txt_magic_value"));
		Assert.Equal("25", Text("txt_delay"));
		Run("click exit", "click button_ice");
		Assert.Equal("FREEZE:", Text("txt_magic_name"));
		Assert.Equal("5", Text("txt_magic_value"));
		Run("click exit", "click button_light");
		Assert.Equal("PARALYZE:", Text("txt_magic_name"));
		Assert.Equal("1", Text("txt_magic_value"));
	}

	[Fact]
	public void TowerInfoShowsHealthByTowerLevel()
	{
		// At tower level 0 the info shows 100 HP now and 200 after the upgrade.
		ToShop();
		Run("click button_tower", "click button_tower_info");
		Assert.Equal("HP CURRENT: 100", Text("txt_current_hp"));
		Assert.Equal("HP UPGRADE: 200", Text("txt_upgrade_hp"));
		ES2.Save(40, "jewel");
		Run("click ok");
		// From 40 jewels, six clicks give three levels for 23; from 60, two more levels cost 43
		// and the third click adds none, and at level 5 both lines show 600.
		for (int i = 0; i < 6; i++) Run("click button_tower_upgrade");
		Assert.Equal(3, Saved("tower_level"));
		Assert.Equal(17, Saved("jewel"));
		ES2.Save(60, "jewel");
		Run("click button_tower_upgrade", "click button_tower_upgrade", "click button_tower_upgrade");
		Assert.Equal(5, Saved("tower_level"));
		Assert.Equal(17, Saved("jewel"));
		Run("click button_tower_info");
		Assert.Equal("HP CURRENT: 600", Text("txt_current_hp"));
		Assert.Equal("HP UPGRADE: 600", Text("txt_upgrade_hp"));
	}

	[Fact]
	public void TabsSwitchPanelsAndNavigationLoadsScenes()
	{
		// Each tab button shows only its own tabsN panel and switches its icon to the pressed
		// sprite; the jewel button opens tabs3 and logs an interstitial.
		ToShop();
		Assert.NotNull(Find("tabs0"));
		Run("click button_skill");
		Assert.NotNull(Find("tabs1"));
		Assert.Null(Find("tabs0"));
		Assert.Equal("icon skill press", Sprite("button_skill"));
		Assert.Equal("icon vu khi", Sprite("button_weapon"));
		Run("click button_tower");
		Assert.NotNull(Find("tabs2"));
		Assert.Equal("icon thanh press", Sprite("button_tower"));
		Assert.Contains("Admob: interstitial", Run("click tk2d_button_increase_jewel"));
		Assert.NotNull(Find("tabs3"));
		Assert.Null(Find("tabs2"));
		// Back and escape both return to the map, while next goes on to the stage.
		Assert.Contains("Scene ChoseMap loaded", Run("click button_back"));
		Run("wait 0.1", "click _gStage0", "wait 0.1");
		Assert.Contains("Scene ChoseMap loaded", Run("key escape"));
		Run("wait 0.1", "click _gStage0", "wait 0.1");
		Assert.Contains("Scene GamePlay loaded", Run("click button_next"));
	}

	[Fact]
	public void PayStoreAnswersUnpaidUnlessATestApproves()
	{
		ToShop();
		// Nothing is approved, so each of the six product clicks is cancelled and no coin key is
		// written.
		string said = Run("click tk2d_button_increase_coin", "click coins0", "click coins1", "click coins2", "click gems0", "click gems1", "click gems2");
		Assert.Contains("Billing: store set up", said);
		Assert.Contains("Billing: purchase com.dalsavo.zombiedefense.herotower.150gems cancelled", said);
		// Splitting gives one more piece than there are matches, hence the minus one.
		Assert.Equal(6, said.Split("User pressed back or canceled a dialog").Length - 1);
		Assert.False(ES2.Exists("coin"));

		// An approval covers one purchase: coins1 pays 15000 once, then gems1 pays 50 and the
		// repeated coins1 adds nothing.
		AndroidInAppPurchaseManager.instance.ApprovePurchase("com.dalsavo.zombiedefense.herotower.15000coins");
		Assert.Contains("consume com.dalsavo.zombiedefense.herotower.15000coins done", Run("click coins1"));
		Assert.Equal(15000, Saved("coin"));
		Assert.Equal("15000", Text("_tk2dTextCoin"));
		AndroidInAppPurchaseManager.instance.ApprovePurchase("com.dalsavo.zombiedefense.herotower.50gems");
		Run("click gems1", "click coins1");
		Assert.Equal(50, Saved("jewel"));
		Assert.Equal(15000, Saved("coin"));
		// The first ice level costs 3 jewels: 50 becomes 47.
		Run("click button_skill", "click button_ice_upgrade");
		Assert.Equal(1, Saved("ice_level_skill"));
		Assert.Equal("47", Text("_tk2dTextJewel"));
	}
}
