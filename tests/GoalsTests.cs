/*
 * Tests for goals: each drives a Scene to a distance, coin count and score through Reach, then
 * checks which goals were met in the run, which are saved to PlayerData, and when their rewards
 * are paid.
 */
using System;
using System.Collections.Generic;
using Xunit;
using M = MissionsController.MissionList;

public class GoalsTests : SceneTest
{
	[Fact]
	public void RunFromStartButtonMeetsAndSavesItsGoals()
	{
		List<M> unlocked = new List<M>();
		List<M> completed = new List<M>();
		// Kept in variables so the same delegates can be removed in finally; the events are static
		// and would otherwise keep adding into these lists during later tests.
		Action<M> onUnlocked = unlocked.Add;
		Action<M> onCompleted = completed.Add;
		MissionsController.OnMissionUnlocked += onUnlocked;
		MissionsController.OnMissionCompleted += onCompleted;
		try
		{
			Scene scene = StartRun();
			Reach(scene, 600, 120, 30000);

			M[] met = { M.Run500, M.Coin100, M.Score25K };
			Assert.Equal(met, scene.missionsController.accomplishedThisRun);
			Assert.Equal(met, unlocked);
			Assert.Equal(met, completed);
			Assert.All(met, mission => Assert.True(PlayerData.getMission(mission)));
			Assert.False(PlayerData.getMission(M.Run1000));
			Assert.Equal("mission", scene.missionsController.audio.clip.name);
			Assert.True(scene.missionsController.audio.isPlaying);
		}
		finally
		{
			MissionsController.OnMissionUnlocked -= onUnlocked;
			MissionsController.OnMissionCompleted -= onCompleted;
		}
	}

	[Fact]
	public void RewardIsPaidAtOnceOrWithTheRunsTotals()
	{
		// The scene pays 100 coins for Run500.
		Scene scene = StartRun();
		Reach(scene, 600, 0, 0);
		// No game over was sent and the run collected no coins, so all 100 coins came from
		// Run500's reward, paid before the run ended.
		Assert.Equal(100, PlayerData.currency);
		Dispose();

		scene = new Scene();
		// Set after construction but before Start, the reward instead joins the run's coins: 20
		// collected plus 100 makes 120, and endRun moves that to the saved currency at game over.
		GlobalSettings.GetInstance().saveMissionRewardsNonProgressively = true;
		scene.Send("Start");
		scene.startButton.SendMessage("OnClick");
		Reach(scene, 600, 20, 0);
		Assert.Equal(0, PlayerData.currency);
		Assert.Equal(20 + 100, scene.gameController.currentCoins);
		scene.gameController.guiEvent(GuiEvents.GuiEventType.GameOver);
		Assert.Equal(120, PlayerData.currency);
	}

	[Fact]
	public void UnlockAtFinishSavesAndPaysOnlyAtGameOver()
	{
		Scene scene = new Scene();
		GlobalSettings.GetInstance().unlockMissionsAtFinish = true;
		scene.Send("Start");
		scene.startButton.SendMessage("OnClick");
		Reach(scene, 600, 20, 30000);
		// Coins are 20, below Coin100, so only two goals are met; at game over currency is 20 run
		// coins plus Run500's 100, and gems are Score25K's 5.
		Assert.Equal(new[] { M.Run500, M.Score25K }, scene.missionsController.accomplishedThisRun);
		Assert.False(PlayerData.getMission(M.Run500));
		Assert.Equal(0, PlayerData.currency);
		Assert.Equal(0, PlayerData.gems);

		scene.gameController.guiEvent(GuiEvents.GuiEventType.GameOver);
		Assert.True(PlayerData.getMission(M.Run500));
		Assert.True(PlayerData.getMission(M.Score25K));
		Assert.Equal(20 + 100, PlayerData.currency);
		Assert.Equal(5, PlayerData.gems);
	}

	[Fact]
	public void SavedGoalIsNotMetAgainAndNothingIsCheckedOutsideARun()
	{
		PlayerData.setMission(M.Run500, true);
		Scene scene = new Scene();
		scene.Send("Start");
		// No run has started, so the state is still menu and nothing is checked.
		Reach(scene, 600, 120, 0);
		Assert.Empty(scene.missionsController.accomplishedThisRun);

		scene.startButton.SendMessage("OnClick");
		scene.gameController.guiEvent(GuiEvents.GuiEventType.Pause);
		Reach(scene, 600, 120, 0);
		Assert.Empty(scene.missionsController.accomplishedThisRun);

		scene.gameController.guiEvent(GuiEvents.GuiEventType.Resume);
		Reach(scene, 600, 120, 0);
		// Run500 was saved beforehand and is not met again; Coin100 pays gems, not coins, so
		// currency stays 0.
		Assert.Equal(new[] { M.Coin100 }, scene.missionsController.accomplishedThisRun);
		Assert.Equal(0, PlayerData.currency);
	}

	[Fact]
	public void CharactersOwnedAndPowerupLevelsAreCheckedAtRunStart()
	{
		PlayerData.numCharactersUnlocked = 2;
		Scene scene = StartRun();
		// Met at run start, before Reach moves any stat.
		Assert.Equal(new[] { M.Char2 }, scene.missionsController.accomplishedThisRun);
		Dispose();

		PlayerData.powerupBoost = 2;
		PlayerData.powerupCoinValues = 2;
		PlayerData.powerupInvisibility = 2;
		PlayerData.powerupMagnet = 2;
		PlayerData.powerupMegaCoin = 2;
		scene = StartRun();
		Assert.Equal(new[] { M.BasicPowers }, scene.missionsController.accomplishedThisRun);
		Assert.True(PlayerData.getMission(M.BasicPowers));
		Dispose();

		// A run prepared before the controller's Start does not meet a saved goal again.
		PlayerData.numCharactersUnlocked = 2;
		PlayerData.setMission(M.Char2, true);
		scene = new Scene();
		scene.gameController.guiEvent(GuiEvents.GuiEventType.TapToStart);
		Assert.Empty(scene.missionsController.accomplishedThisRun);
	}
}
