/*
 * Tests for the menu buttons and views: each builds a Scene, sends clicks, events or key frames,
 * and checks the game state, the current view, the popup stack and the button sounds.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void StartButtonStartsARunWithTheClickSoundAtTheSavedVolume()
	{
		// Saved before the scene is built; the click source is expected to take this volume.
		PlayerData.settingsSoundVolume = 0.4f;
		Scene scene = StartRun();
		Assert.Equal(GameController.gameState.playing, scene.gameController.currentGameState);
		Assert.Equal(UIViewType.None, MenuController.GetInstance().currentView);
		AudioSource click = scene.startButton.audio;
		Assert.True(click.isPlaying);
		Assert.Equal("generic", click.clip.name);
		Assert.Equal(0.4f, click.volume);
	}

	[Fact]
	public void StartButtonDoesNothingOutsideItsViewOrUnderAPopup()
	{
		Scene scene = new Scene();
		scene.Send("Start");
		// The start button sits under a MainMenu view root, so with Options current its click must
		// change nothing and play no sound.
		scene.gameController.guiEvent(GuiEvents.GuiEventType.Options);
		scene.startButton.SendMessage("OnClick");
		Assert.Equal(GameController.gameState.menu, scene.gameController.currentGameState);
		Assert.False(scene.startButton.audio.isPlaying);

		scene.gameController.guiEvent(GuiEvents.GuiEventType.MainMenu);
		// Back on the main menu, but a popup on top still blocks the click.
		scene.gameController.guiEvent(GuiEvents.GuiEventType.IAPPopup);
		scene.startButton.SendMessage("OnClick");
		Assert.Equal(GameController.gameState.menu, scene.gameController.currentGameState);
		Assert.False(scene.startButton.audio.isPlaying);
	}

	[Fact]
	public void PauseButtonActsOnlyInTheStateItWasEnabledIn()
	{
		Scene scene = StartRun();
		// A button with no view root; guiEvent sets paused for Pause in any state, so the
		// unchanged gameOver state at the end shows the click itself is ignored.
		GameObject pause = new GameObject("Pause");
		pause.AddComponent<AudioSource>();
		pause.AddComponent<GuiEvents>().guiEventType = GuiEvents.GuiEventType.Pause;
		pause.SendMessage("OnClick");
		Assert.Equal(GameController.gameState.paused, scene.gameController.currentGameState);

		scene.gameController.guiEvent(GuiEvents.GuiEventType.GameOver);
		pause.SendMessage("OnClick");
		Assert.Equal(GameController.gameState.gameOver, scene.gameController.currentGameState);
	}

	[Fact]
	public void BackButtonClosesItsPopupOnEscapeOnlyWhileOnTop()
	{
		Scene scene = new Scene();
		GameObject popup = new GameObject("IAPPopup");
		popup.AddComponent<UIViewComponent>().belongsView.Add(UIViewType.IAPPopup);
		Scene.AddButton(popup, GuiEvents.GuiEventType.RemoveView).GetComponent<GuiEvents>().isBackBtn = true;
		scene.Send("Start");
		MenuController menu = MenuController.GetInstance();
		scene.gameController.guiEvent(GuiEvents.GuiEventType.IAPPopup);
		menu.ShowPopup(UIViewType.Options);
		// Escape while Options is on top: the back button belongs to IAPPopup, so it must leave
		// the stack alone.
		scene.Frame(KeyCode.Escape);
		Assert.Equal(UIViewType.Options, menu.GetTopView());

		menu.RemoveTopView();
		// Frame cleared the earlier Escape after its Update, so no key is pressed in this frame.
		scene.Frame();
		Assert.Equal(UIViewType.IAPPopup, menu.GetTopView());
		scene.Frame(KeyCode.Escape);
		Assert.Equal(UIViewType.None, menu.GetTopView());
	}

	[Fact]
	public void MenuEventsShowTheirViewsAndSetTheState()
	{
		Scene scene = StartRun();
		GameController game = scene.gameController;
		MenuController menu = MenuController.GetInstance();
		game.guiEvent(GuiEvents.GuiEventType.Pause);
		game.guiEvent(GuiEvents.GuiEventType.Unpause);
		Assert.Equal(GameController.gameState.playing, game.currentGameState);
		game.guiEvent(GuiEvents.GuiEventType.GameOver);
		Assert.Equal(UIViewType.GameOver, menu.currentView);
		// startRun reset the continues to 0, so one Continue gives 1.
		game.guiEvent(GuiEvents.GuiEventType.Continue);
		Assert.Equal(1, game.getContinueTimes());
		Assert.Equal(GameController.gameState.playing, game.currentGameState);
		game.guiEvent(GuiEvents.GuiEventType.CharacterStore);
		Assert.Equal(UIViewType.CharacterStore, menu.currentView);
		Assert.Equal(GameController.gameState.menu, game.currentGameState);
		game.guiEvent(GuiEvents.GuiEventType.BackMenuFromCharacterStore);
		Assert.Equal(UIViewType.MainMenu, menu.currentView);
	}

	[Fact]
	public void GoalsPageListsEveryGoalOnce()
	{
		PlayerData.setMission(MissionsController.MissionList.Coin100, true);
		Scene scene = new Scene();
		// Activating the page builds the buttons: 34, one per MissionList value in order, row i at
		// y = -110 * i, e.g. row 3 at -330.
		scene.missionsPage.SetActive(true);
		var buttons = scene.missionsView.missionBtnList;
		Assert.Equal(34, buttons.Count);
		for (int i = 0; i < buttons.Count; i++)
		{
			MissionsController.MissionList goal = (MissionsController.MissionList)i;
			Mission row = buttons[i].GetComponent<Mission>();
			Assert.Equal(-110f * i, buttons[i].transform.localPosition.y);
			Assert.Same(scene.missionsView.scrollPageTrans, buttons[i].transform.parent);
			Assert.Same(scene.missionsView.uiDragCam, buttons[i].GetComponent<UIDragCamera>().draggableCamera);
			Assert.Equal(MissionsController.getMissionName(goal), row.uiLabel_Name.text);
			Assert.Equal(MissionsController.getMissionInfo(goal), row.uiLabel_Info.text);
			// The labels stay children of each cloned button, not of the prefab.
			Assert.Same(buttons[i].transform, row.uiLabel_Name.transform.parent);
			Assert.Equal(goal == MissionsController.MissionList.Coin100, row.uiSprite_Done.enabled);
		}

		GameObject first = buttons[0];
		// Reactivating does not rebuild the list; the first button is the same object.
		scene.missionsPage.SetActive(false);
		scene.missionsPage.SetActive(true);
		Assert.Same(first, buttons[0]);
		// A direct rebuild replaces the buttons rather than adding to them: still 34, and the old
		// first button is gone from the scene.
		scene.missionsView.initMissionPage();
		Assert.Equal(34, buttons.Count);
		Assert.NotSame(first, buttons[0]);
		Assert.DoesNotContain(first, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)));
	}
}
