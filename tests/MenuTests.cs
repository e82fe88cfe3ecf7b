// The menu and the stage map, through the start's scenes.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Everything the menu does on a fresh start, checked button by button in one run.
	/// </summary>
	[Fact]
	public void MenuPlaysRatesShowsInfoAndQuits()
	{
		// A fresh start with no save still has the sound preference on, as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal("Menu", Engine.loadedLevel);
		// Each of these commands lacks a target or has a bad argument, so the host prints its
		// usage text instead of acting.
		foreach (string typo in new[] { "click", "tap 1", "tap 1 x", "drag play 2", "wait soon" })
			Assert.StartsWith("Commands:", Run(typo));
		Assert.Contains("UniRate: rate request", Run("click rate"));
		// The info button toggles: the first click shows the table and the second hides it.
		Run("click info", "wait 1");
		Assert.NotNull(Find("info_table"));
		Run("click info", "wait 1");
		Assert.Null(Find("info_table"));
		Assert.StartsWith("FPS: ", GUI.label);
		// Half a second after play, the button has moved but the menu is still loaded; the map
		// only loads within the next 0.6 seconds.
		Vector3 play = Find("play").transform.position;
		Run("click play", "wait 0.5");
		Assert.NotEqual(play, Find("play").transform.position);
		Assert.Equal("Menu", Engine.loadedLevel);
		Assert.Contains("Scene ChoseMap loaded", Run("wait 0.6"));
		// Escape on the map goes back to the menu, and escape on the menu quits.
		Run("key escape", "wait 0.1");
		Assert.Equal("Menu", Engine.loadedLevel);
		Assert.Contains("Application.Quit", Run("key escape"));
	}

	[Fact]
	public void MapUnlocksStagesUpToTheSavedOne()
	{
		Run("click play", "wait 1.5");
		Assert.Equal(new int[40], SavedArray("star"));
		Assert.Equal(1, Saved("current_stage"));
		Assert.Equal(1, Saved("unlock_stage"));
		// Stage n is the object _gStage(n-1), so on an empty save only the first flag is open.
		Assert.Equal("la co 1", Sprite("_gStage0"));
		Assert.Equal("la co khoa", Sprite("_gStage1"));
		Assert.Contains("can't be clicked", Run("click _gStage1"));

		// With unlock 3 below current 10, reloading the map raises unlock_stage to 10, so _gStage0
		// to _gStage9 open and _gStage10 stays locked.
		ES2.Save(new[] { 3, 1, 2 }.Concat(new int[37]).ToArray(), "star");
		ES2.Save(10, "current_stage");
		ES2.Save(3, "unlock_stage");
		Run("key escape", "wait 0.1", "click play", "wait 1.5");
		Assert.Equal(10, Saved("unlock_stage"));
		Assert.Equal("thanh3", Sprite("_gStage9"));
		Assert.Equal("la co khoa", Sprite("_gStage10"));
		// One star sprite per open stage: the three saved counts, then zero for the other seven.
		string[] stars = Engine.SceneObjects().Where(o => o.name == "star(Clone)").Select(o => o.GetComponent<tk2dSprite>().CurrentSpriteName).ToArray();
		Assert.Equal(new[] { "star 3", "star 1", "star 2" }.Concat(Enumerable.Repeat("star 0", 7)), stars);
		Assert.Equal(Find("_gStage9").transform, Find("light_map_effect(Clone)").transform.parent);

		Run("click btn_next", "wait 1.1");
		Assert.True(Find("scroll").GetComponent<tk2dUIScrollableArea>().Value >= 1);
		Run("click btn_prev", "wait 1.1");
		Assert.True(Find("scroll").GetComponent<tk2dUIScrollableArea>().Value <= 0);
		// A flag opens the shop and saves its index plus one, here 5, as the current stage.
		Assert.Contains("Scene Shop loaded", Run("click _gStage4", "wait 0.1"));
		Assert.Equal(5, Saved("current_stage"));
	}
}
