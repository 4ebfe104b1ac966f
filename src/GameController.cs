using UnityEngine;

/// <summary>
/// The game's state and the current run's stats; gameplay fills the stats, and the menu buttons'
/// events arrive through guiEvent.
/// </summary>
public class GameController : MonoBehaviour
{
	public enum gameState
	{
		menu, playing, paused, gameOver
	}

	// singleton
	private static GameController _instance;

	// events
	public static event System.Action OnPrepareRun;
	public static event System.Action<int> OnGameFinishedDistance;

	public gameState currentGameState = gameState.menu;
	public PlayerController playerController;

	// the current run's stats
	public int currentScore;
	public int currentCoins;
	public int currentGems;
	public int numPowerupsCollected;
	public int numResurrectUsed;
	public int numStumbles;
	public int starSegmentLevel;
	public bool isAheadUsed;
	private int continueTimes;

	void Awake()
	{
		_instance = this;
	}

	public static GameController GetInstance()
	{
		if (_instance == null)
		{
			Debug.LogError("GameController uninitialized");
		}
		return _instance;
	}

	public int getContinueTimes()
	{
		return continueTimes;
	}

	public void AddCurrentGems(int n)
	{
		currentGems += n;
	}

	public void AddCurrentCoins(int n)
	{
		currentCoins += n;
	}

	public void guiEvent(GuiEvents.GuiEventType guiEventType)
	{
		MenuController menuController = MenuController.GetInstance();
		switch (guiEventType)
		{
		case GuiEvents.GuiEventType.TapToStart:
		case GuiEvents.GuiEventType.Restart:
			menuController.currentView = UIViewType.None;
			startRun();
			break;
		case GuiEvents.GuiEventType.Continue:
			menuController.currentView = UIViewType.None;
			continueTimes++;
			currentGameState = gameState.playing;
			break;
		case GuiEvents.GuiEventType.GameOver:
			menuController.currentView = UIViewType.GameOver;
			endRun();
			break;
		case GuiEvents.GuiEventType.MainMenu:
		case GuiEvents.GuiEventType.BackMenuFromGameOver:
		case GuiEvents.GuiEventType.BackMenuFromCharacterStore:
			showMenu(UIViewType.MainMenu);
			break;
		case GuiEvents.GuiEventType.Options:
			showMenu(UIViewType.Options);
			break;
		case GuiEvents.GuiEventType.Mission:
			showMenu(UIViewType.Mission);
			break;
		case GuiEvents.GuiEventType.Store:
			showMenu(UIViewType.Store);
			break;
		case GuiEvents.GuiEventType.Stats:
			showMenu(UIViewType.Stats);
			break;
		case GuiEvents.GuiEventType.CharacterStore:
			showMenu(UIViewType.CharacterStore);
			break;
		case GuiEvents.GuiEventType.Pause:
			currentGameState = gameState.paused;
			break;
		case GuiEvents.GuiEventType.Resume:
		case GuiEvents.GuiEventType.Unpause:
			currentGameState = gameState.playing;
			break;
		case GuiEvents.GuiEventType.IAPPopup:
			menuController.ShowPopup(UIViewType.IAPPopup);
			break;
		case GuiEvents.GuiEventType.RemoveView:
			menuController.RemoveTopView();
			break;
		// The other events need services that are not here (Facebook, leaderboards, purchases,
		// ads, prizes).
		}
	}

	void showMenu(UIViewType view)
	{
		MenuController.GetInstance().currentView = view;
		currentGameState = gameState.menu;
	}

	/// <summary>
	/// The run's stats, the continues and the player's distance go back to 0 before OnPrepareRun.
	/// </summary>
	void startRun()
	{
		currentScore = 0;
		currentCoins = 0;
		currentGems = 0;
		numPowerupsCollected = 0;
		numResurrectUsed = 0;
		numStumbles = 0;
		starSegmentLevel = 0;
		isAheadUsed = false;
		continueTimes = 0;
		playerController.distanceTravelled = 0;
		if (OnPrepareRun != null)
			OnPrepareRun();
		currentGameState = gameState.playing;
	}

	/// <summary>
	/// Listeners of OnGameFinishedDistance may still add to the run's totals, so these are saved after it.
	/// </summary>
	void endRun()
	{
		currentGameState = gameState.gameOver;
		if (OnGameFinishedDistance != null)
			OnGameFinishedDistance((int)playerController.distanceTravelled);
		PlayerData.currency += currentCoins;
		PlayerData.gems += currentGems;
	}
}
