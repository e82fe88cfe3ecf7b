// The game itself, from the shop's Next to the finish panel, through the start's GamePlay scene.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	/// <summary>
	/// Counts by exact name, inactive objects included.
	/// </summary>
	static int Count(string name) { return Engine.SceneObjects().Count(o => o.name == name); }
	/// <summary>
	/// The enemy's health bar width, where 90 is full.
	/// </summary>
	static float Bar(GameObject enemy) { return enemy.GetComponent<enemy_small>().heath.dimensions.x; }

	[Fact]
	public void HeroThrowsTheEquippedAxeAtTheTappedPointAndHitsForItsDamage()
	{
		// The saves are made before Stage, so the scene starts with them. Index 6 shows "riu 7"
		// and index 2 shows "khien 3", one above the index.
		ES2.Save(6, "_iAxeIndex");
		ES2.Save(2, "_iShieldIndex");
		ES2.Save(new[] { 1, 1, 1, 1, 1, 1, 1, 1 }, "_iArrEquipAxes");
		ES2.Save(new[] { 1, 1, 1, 1, 1, 1, 1, 1 }, "_iArrEquipShields");
		ES2.Save(500, "coin");
		ES2.Save(7, "jewel");
		Stage(1, 5);
		Assert.Equal("riu 7", Find("Axe").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("khien 3", Find("Shield").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("500", Text("coin_txt"));
		Assert.Equal("7", Text("jewel_txt"));

		Run("tap 0 3", "wait 0.2");
		// One tap throws three axes of the equipped kind, aimed 1.2 apart around the tapped y of
		// 3.
		Assert.Equal(3, Count("Axe7(Clone)"));
		Assert.Equal(new[] { 1.8f, 3f, 4.2f }, Engine.SceneObjects().Where(o => o.name == "Axe7(Clone)").Select(o => o.GetComponent<Axe>().targetPosition.y).OrderBy(y => y));
		// A tap at (7.5, 4.2) must leave the hero's target at (0, 3).
		Run("tap 7.5 4.2");
		Assert.Equal(new Vector3(0, 3, 0), Find("Hero").GetComponent<Hero>().target);

		GameObject enemy = Send("enemy_small", 1);
		Run("tap 0 -2.5");
		Assert.True(Until(() => Count("hp(Clone)") > 0 && Text("hp(Clone)") != "", 1.5f));
		// Axe 7 hits for 15, which empties the first enemy's bar.
		Assert.Equal("15", Text("hp(Clone)"));
		Assert.Equal(0, Bar(enemy));
		// Enemies are sent 2 seconds apart until a Coin clone appears, at most 20 times. The coin
		// total must then exceed the 500 saved and match the label.
		for (int i = 0; i < 20 && Count("Coin(Clone)") == 0; i++)
		{
			enemy = Send("enemy_small", 1);
			Run("wait 2");
		}
		Run("wait 0.1");
		Assert.True(Constants._iTotalCoin > 500);
		Assert.Equal(Constants._iTotalCoin.ToString(), Text("coin_txt"));
	}

	[Fact]
	public void AnAxeThatHitsAnEnemyInFlightLeavesTheLandSolid()
	{
		Stage(1, 5);
		Send("enemy_small", 0);
		// The axe is placed by hand, flying from (-4, 0) to (4, -5), a straight distance of about
		// 9.43. The land's collider is off while the axe flies and back on once the axe is gone.
		Axe axe = ((GameObject)Object.Instantiate(Resources.Load<GameObject>("Axe1"), new Vector3(-4, 0, 0), Quaternion.identity)).GetComponent<Axe>();
		axe.targetPosition = new Vector3(4, -5, 0);
		axe.fDistance = Vector3.Distance(new Vector3(-4, 0, 0), axe.targetPosition);
		Engine.Step();
		Assert.False(Find("Land").GetComponent<Collider2D>().enabled);
		Assert.True(Until(() => axe == null, 1));
		Assert.True(Find("Land").GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void TutorialsStopTimeUntilTappedAndTheHeroThrowsOnlyAfterTheFirst()
	{
		ToShop();
		Run("click button_next", "wait 0.1", "tap 4 -2.5", "wait 1");
		// Before the first tutorial is tapped, a tap throws no axe. Tutorial's OnMouseDown is what
		// sets the hero's touch flag.
		Assert.Equal(0, Count("Axe1(Clone)"));
		Assert.True(Until(() => Count("tutorial1(Clone)") > 0, 10));
		Assert.Equal(0, Time.timeScale);
		// Tapping the tutorial saves its key as 1 and sets the time scale back to 1.
		Run("tap 0 0");
		Assert.Equal(1, Saved("tutorial1"));
		Assert.Equal(1, Time.timeScale);
		Run("tap 1 -2.5");
		Assert.True(Until(() => Count("tutorial2(Clone)") > 0, 2));
		Assert.Equal(0, Time.timeScale);
		Run("tap 0 0");
		Assert.Equal(1, Saved("tutorial2"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EachEnemyAttacksTheTowerThenDiesAndIsRemoved()
	{
		ES2.Save(7, "_iAxeIndex");
		foreach (string name in new[] { "enemy_small", "enemy_small_bum", "enemy_pig_brown", "enemy_fly", "enemy_bird", "enemy_ghost", "enemy_machine_blue", "enemy_machine_orange",
			"enemy_pig_green", "enemy_pig_blu", "enemy_pig_king_small", "enemy_pig_machine_3", "enemy_pig_machine_4", "enemy_pig_king", "enemy_pig_king 2" })
		{
			Tower tower = Stage(20, 5);
			// "enemy_pig_king 2" sends the same prefab as "enemy_pig_king", with its child's id
			// set to 2.
			GameObject enemy = Send(name.Split(' ')[0]);
			if (name.EndsWith("2")) enemy.transform.GetChild(0).GetComponent<enemy_pig_king>().id = 2;
			// A tower bar below 90 shows that the enemy hit the tower.
			Assert.True(Until(() => tower.heath.dimensions.x < 90, 20), name + " attacks");
			// The body is the enemy itself when it has a Collider2D, or else its first child.
			Transform body = enemy.GetComponent<Collider2D>() == null ? enemy.transform.GetChild(0) : enemy.transform;
			MonoBehaviour script = body.GetComponent<MonoBehaviour>();
			// The private _iHp of the body's first MonoBehaviour is read by reflection. Convert
			// accepts it whether it is an int or a float.
			float hp = System.Convert.ToSingle(script.GetType().GetField("_iHp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(script));
			body.gameObject.SendMessage("updateHeathEnemy", hp - 1);
			// Damage of hp - 1 leaves 1 hp, so the bar is 90 / hp wide: 3 for 30 hp.
			Assert.Equal(90 / hp, Engine.SceneObjects().First(o => o.name == "heath" && o.transform.parent == body).GetComponent<tk2dSlicedSprite>().dimensions.x, 3);
			// The body is tapped once a second, at most 20 times, until it or the enemy is gone.
			for (int i = 0; i < 20 && enemy != null && body != null; i++) Run("tap " + body.position.x + " " + body.position.y, "wait 1");
			Assert.True(Until(() => enemy == null, 5), name + " is removed");
		}
		// No exception may be reported across all fifteen kinds.
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void PingPongPigFallsOnTheLineAndSplits()
	{
		Stage(20, 5);
		// enemies[5] of the spawner carries enemy_pingpong, and it is placed at (2, -2.5).
		GameObject pingpong = (GameObject)Object.Instantiate(Find("Spawner").GetComponent<SpawnerController>().enemies[5], new Vector3(2, -2.5f, 0), Quaternion.identity);
		Engine.Step();
		pingpong.GetComponent<enemy_pingpong>().updateHeathEnemy(19);
		// 19 damage leaves a bar of 4.5, which is 90 × (20 - 19) / 20.
		Assert.Equal(4.5f, pingpong.GetComponent<enemy_pingpong>().heath.dimensions.x, 3);
		pingpong.GetComponent<enemy_pingpong>().updateHeathEnemy(1);
		Assert.True(Until(() => pingpong == null, 3));
		// The last enemy_small clone is taken as the split, and it must lie below y -4 and left of
		// x 3.
		Vector3 fell = Engine.SceneObjects().Last(o => o.name == "enemy_small(Clone)").transform.position;
		Assert.True(fell.y < -4 && fell.x < 3, "split where it fell: " + fell);
	}

	/// <summary>
	/// The color of the enemy's first body part.
	/// </summary>
	static Color Body(GameObject enemy) { return enemy.GetComponent<enemy_small>().bodys[0].GetComponent<SpriteRenderer>().color; }

	[Fact]
	public void LightButtonReloadsThenDropsTheLightsOfItsLevel()
	{
		ES2.Save(2, "light_level_skill");
		Stage(10, 5);
		GameObject enemy = Send("enemy_small", 3, -2.5f);
		Run("drag Button_Skill_Light 3 0");
		// A drag right after the stage starts drops no light.
		Assert.Equal(0, Count("Light(Clone)"));
		Run("wait 10");
		Run("drag Button_Skill_Light " + enemy.transform.position.x + " 0", "wait 0.1");
		Assert.Equal(1, Count("Light(Clone)"));
		Assert.Equal(1, Count("splash(Clone)"));
		Run("wait 0.3");
		Assert.Equal(2, Count("Light(Clone)"));
		// Light level 2 takes 15 of the enemy's 30: 90 - 15 × 90 / 30 = 45.
		Assert.Equal(90 - 15 * 90f / 30, Bar(enemy), 3);
		Assert.Equal(Color.yellow, Body(enemy));
		Assert.False(Constants._bOnDrag);
		// A drag 1.4 seconds after the drop, then 25 seconds of waiting, leave no light. Five
		// seconds later, a drag drops one again.
		Run("wait 1", "drag Button_Skill_Light 2 0", "wait 25");
		Assert.Equal(0, Count("Light(Clone)"));
		Run("wait 5", "drag Button_Skill_Light 2 0", "wait 0.1");
		Assert.Equal(1, Count("Light(Clone)"));
	}

	[Fact]
	public void IceFreezesAndFireBurnsWithTheirLevelsDamageAndFireShakesTheCamera()
	{
		ES2.Save(3, "ice_level_skill");
		ES2.Save(1, "fire_level_skill");
		Stage(1, 5);
		GameObject enemy = Send("enemy_small", 3, -2.5f);
		// An ice drag to (-3.5, -4.2) makes no ice.
		Run("wait 10", "drag Button_Skill_Ice -3.5 -4.2");
		Assert.Equal(0, Count("Ice(Clone)"));
		Run("drag Button_Skill_Ice " + enemy.transform.position.x + " 0", "wait 0.2");
		Assert.Equal(1, Count("Ice(Clone)"));
		// Ice level 3 takes 9 of 12: 90 - 9 × 90 / 12 = 22.5.
		Assert.Equal(90 - 9 * 90f / 12, Bar(enemy), 3);
		Assert.Equal(new Color(0, 1, 1, 1), Body(enemy));
		Run("wait 6");
		// The enemy's animator is still stopped 6.2 seconds after the drop, and is back at full
		// speed with a white body after 7.3 seconds.
		Assert.Equal(0, enemy.GetComponent<Animator>().speed);
		Run("wait 1.1");
		Assert.Equal(1, enemy.GetComponent<Animator>().speed);
		Assert.Equal(Color.white, Body(enemy));
		Assert.Equal(0, Count("Ice(Clone)"));

		Vector3 camera = Find("Main Camera").transform.position;
		// Run returns what the commands printed, which is checked for the fire sound.
		string said = Run("drag Button_Skill_Fire " + enemy.transform.position.x + " 0", "wait 0.6");
		Assert.Equal(1, Count("Fire(Clone)"));
		Assert.Equal(0, Bar(enemy));
		Assert.Contains("Sound: audio_skill_fire", said);
		// Fire moves the camera, and 0.5 seconds later it is back in place with no rotation.
		Assert.NotEqual(camera, Find("Main Camera").transform.position);
		Run("wait 0.5");
		Assert.Equal(camera, Find("Main Camera").transform.position);
		Assert.Equal(Quaternion.identity, Find("Main Camera").transform.rotation);
		// Ice dragged right after its earlier use makes none.
		Run("drag Button_Skill_Ice 3 0");
		Assert.Equal(0, Count("Ice(Clone)"));
	}

	[Fact]
	public void AStunEndingDuringAFreezeLeavesTheEnemyFrozen()
	{
		ES2.Save(0, "ice_level_skill");
		ES2.Save(0, "fire_level_skill");
		foreach (string name in new[] { "enemy_pig_brown", "enemy_pig_blu", "enemy_ghost", "enemy_pig_machine_4", "enemy_pig_king", "enemy_pig_king_small", "enemy_machine_blue" })
		{
			Stage(5, 5);
			Run("wait 12");
			GameObject enemy = Send(name, 5);
			// Fire lands ahead of the enemy first, and ice lands on it 0.7 seconds later. The blue
			// machine is also tapped. The position must not change over the following 1.8 seconds.
			Run("drag Button_Skill_Fire 4.5 0", "wait 0.7");
			Run("drag Button_Skill_Ice " + enemy.transform.position.x + " 0");
			if (name == "enemy_machine_blue") Run("tap " + enemy.transform.position.x + " -2.5");
			Run("wait 0.8");
			Vector3 held = enemy.transform.position;
			Run("wait 1.8");
			Assert.True(held.Equals(enemy.transform.position), name + " stays frozen");
		}
	}

	[Fact]
	public void ClearingEveryEnemyWinsCountsUpSavesAndUnlocksTheNextStage()
	{
		Stage(5, 5);
		string said = "";
		for (int i = 0; i < 120 && Finish() == null; i++)
		{
			// Every object that takes updateHeathEnemy gets 1000 damage each half second, for at
			// most 60 seconds, until the finish panel shows.
			foreach (GameObject o in Engine.SceneObjects()) o.SendMessage("updateHeathEnemy", 1000f, SendMessageOptions.DontRequireReceiver);
			said += Run("wait 0.5");
		}
		Assert.Equal(3, Finish()._iStarNumber);
		said += Run("wait 4");
		Assert.Contains("Admob: interstitial", said);
		Assert.Contains("UniRate: rate prompt", said);
		// One star sound plays for each of the three stars.
		Assert.Equal(3, said.Split("Sound: audio_star").Length - 1);
		Assert.Equal(Constants._iTotalCoin.ToString(), Text("txt_coin"));
		Assert.Equal("3", Text("txt_jewel"));
		Assert.Equal(Constants._iTotalCoin, Saved("coin"));
		Assert.Equal(3, Saved("jewel"));
		// Index 4 of the star array is stage 5.
		Assert.Equal(3, SavedArray("star")[4]);
		Assert.Equal(6, Saved("current_stage"));
		// Back leads to ChoseMap, clears the finish flag and shows stage 5's flag sprite.
		Run("click tk2dBack", "wait 1.2", "wait 0.1");
		Assert.Equal("ChoseMap", Engine.loadedLevel);
		Assert.False(Constants._bFinishStage);
		Assert.Equal(6, Saved("unlock_stage"));
		Assert.Equal("la co 1", Sprite("_gStage5"));
	}

	[Fact]
	public void EnemiesThatReachTheTowerLoseTheStage()
	{
		// With no second argument to Stage, the enemies are left to reach the tower within 120
		// seconds.
		Tower tower = Stage(3);
		Assert.True(Until(() => Finish() != null, 120));
		Assert.Equal(0, tower.heath.dimensions.x);
		Assert.Equal(0, Finish()._iStarNumber);
		string said = Run("wait 3");
		Assert.DoesNotContain("UniRate", said);
		Assert.DoesNotContain("audio_star", said);
		Assert.Null(Find("oneStar"));
		Assert.Equal("0", Text("txt_jewel"));
		// After a loss, all 40 star entries stay 0 and current_stage stays 3.
		Assert.Equal(new int[40], SavedArray("star"));
		Assert.Equal(3, Saved("current_stage"));
	}

	[Theory]
	[InlineData("tk2dReplay", "Shop")]
	[InlineData("tk2dMenu", "Menu")]
	[InlineData("tk2dBack", "ChoseMap")]
	public void FinishPanelButtonsLoadTheirScenes(string button, string scene)
	{
		// finish_stage(false) shows the losing panel directly.
		Stage(2).finish_stage(false);
		Run("wait 2", "click " + button, "wait 1.1");
		Assert.Equal(scene, Engine.loadedLevel);
	}

	[Fact]
	public void PauseStopsTimeSwitchesSoundAndResumesOrGoesToTheShop()
	{
		Stage(1, 5);
		Run("click Button_Pause", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Find("splash(Clone)"));
		Vector3 spawner = Find("enemy_small(Clone)").transform.position;
		Run("click sound");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal("mussic off", Sprite("sound"));
		Run("wait 1");
		// The enemy does not move while the game is paused.
		Assert.Equal(spawner, Find("enemy_small(Clone)").transform.position);
		Run("click sound");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal("mussic on", Sprite("sound"));
		// Back closes the pause panel and its splash and sets the time scale back to 1.
		Run("click back", "wait 0.6");
		Assert.Null(Find("pause(Clone)"));
		Assert.Null(Find("splash(Clone)"));
		Assert.Equal(1, Time.timeScale);
		// The button named resume loads the Shop and sets the time scale to 1. It does so even
		// when clicked in the same frame the pause opened.
		Run("click Button_Pause", "wait 1", "click resume", "wait 0.1");
		Assert.Equal("Shop", Engine.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Button_Pause._bPause);
		Stage(1, 5);
		Run("click Button_Pause", "click resume", "wait 0.1");
		Assert.Equal("Shop", Engine.loadedLevel);
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void SoundPlaysOnlyWhileOnAndTheMusicIsMutedWhenOff()
	{
		// With sound off, the camera's music is muted and throwing and hitting print no sound.
		// Turning it on brings both sounds back and unmutes the music.
		PlayerPrefs.SetInt("sound", 0);
		Run("wait 0.1");
		Assert.True(Find("Main Camera").GetComponent<AudioSource>().mute);
		Stage(1, 5);
		Send("enemy_small", -2);
		string said = Run("tap -2 -2.5", "wait 2");
		Assert.DoesNotContain("Sound:", said);
		Assert.True(Find("Main Camera").GetComponent<AudioSource>().mute);
		PlayerPrefs.SetInt("sound", 1);
		Send("enemy_small", -2);
		said = Run("tap -2 -2.5", "wait 2");
		Assert.Contains("Sound: audio_throw_axe", said);
		Assert.Contains("Sound: audio_hit", said);
		Assert.False(Find("Main Camera").GetComponent<AudioSource>().mute);
	}
}
