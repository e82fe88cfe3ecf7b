// The rules of the tower's health, the stage's end and the spawner.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	[Fact]
	public void TowerHealthFollowsTowerLevel()
	{
		// At tower level 3, 200 damage leaves the health bar 45 wide, and the 199 after it leave
		// the stage running.
		Tower tower = Stage(1, 3);
		tower.update_heath_tower(200);
		Assert.Equal(45, tower.heath.dimensions.x, 3);
		tower.update_heath_tower(199);
		Assert.Null(Finish());
		Assert.False(Constants._bFinishStage);
	}

	[Fact]
	public void TowerAtZeroLosesTheStageWithNoStar()
	{
		// At tower level 0, 60 damage is not enough, but 40 more ends the stage a step later as a
		// loss with no stars and the same current stage.
		Tower tower = Stage(4);
		tower.update_heath_tower(60);
		Assert.Null(Finish());
		tower.update_heath_tower(40);
		Engine.Step();
		Assert.True(Constants._bFinishStage);
		Assert.Equal(0, Finish()._iStarNumber);
		Assert.Equal(4, Finish()._iCurrentStage);
		Assert.Equal(4, Saved("current_stage"));
		Assert.Equal(0, tower.heath.dimensions.x);
	}

	/// <summary>
	/// At tower level 0, with 100 health: 70 left gives three stars, 66 gives two and 33 gives one.
	/// </summary>
	[Theory]
	[InlineData(30, 3)]
	[InlineData(34, 2)]
	[InlineData(67, 1)]
	public void WinGivesStarsByHealthLeft(float damage, int stars)
	{
		Tower tower = Stage(2);
		tower.update_heath_tower(damage);
		tower.finish_stage(true);
		Engine.Step();
		Assert.Equal(stars, Finish()._iStarNumber);
		Assert.True(Constants._bFinishStage);
	}

	[Fact]
	public void WinAdvancesCurrentStageUpToTwenty()
	{
		// A win moves current_stage on by one, but not past 20.
		Stage(19).finish_stage(true);
		Assert.Equal(20, Saved("current_stage"));
		Stage(20).finish_stage(true);
		Assert.Equal(20, Saved("current_stage"));
	}

	[Fact]
	public void StageEndsOnce()
	{
		// Only the first finish counts; later damage and a second finish add no panel and don't
		// advance the stage again.
		Tower tower = Stage(3);
		tower.finish_stage(true);
		tower.update_heath_tower(100);
		tower.finish_stage(true);
		Engine.Step();
		Assert.Single(Engine.SceneObjects(), o => o.name == "FinishStage(Clone)");
		Assert.Equal(4, Saved("current_stage"));
	}

	[Fact]
	public void SpawnerSendsFivePlusStageEnemiesOfTheFirstStageTypes()
	{
		// Over 30 seconds, stage 3 sends 5 + 3 = 8 top-level enemies, all of the first three
		// kinds; the last assert needs only one of the three lanes used.
		Stage(3, 5);
		HashSet<GameObject> seen = new HashSet<GameObject>();
		for (int second = 0; second < 30; second++)
		{
			Run("wait 1");
			seen.UnionWith(Engine.SceneObjects().Where(o => o.name.StartsWith("enemy_") && o.transform.parent == null));
		}
		Assert.Equal(8, seen.Count);
		Assert.All(seen, o => Assert.Contains(o.name, new[] { "enemy_small(Clone)", "enemy_small_bum(Clone)", "enemy_pig_brown(Clone)" }));
		Assert.Contains(new[] { -3.2f, -2.5f, -1.8f }, y => seen.Any(o => o.transform.position.y == y));
	}
}
