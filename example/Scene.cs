/*
 * Builds the objects of one game scene in code and keeps references to them for the host program
 * and the tests. The constructor only creates and wires objects; none gets Start until the caller
 * passes it to Send, and each Frame call sends Update once. Send finds receivers with
 * FindObjectsOfType, which in Unity returns only active objects, so the goals page hears nothing
 * while inactive.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part: builds the game's scene as its scene file would hold it, and delivers the
/// engine's messages (Start, each frame's Update, OnGUI, OnClick) to the scene's objects.
/// </summary>
public class Scene
{
	public GameController gameController;
	public MissionsController missionsController;
	public GameCharSceneSetting sceneSetting;
	public PlayerController player;
	public GameObject mainMenu;
	public GameObject startButton;
	public GameObject missionsPage;
	public MissionsViewController missionsView;
	public UILabel versionLabel;
	public UILabel logLabel;
	public GameObject fps;
	public GameObject character;

	public Scene()
	{
		GameObject game = new GameObject("Game");
		gameController = game.AddComponent<GameController>();
		game.AddComponent<GlobalSettings>();
		game.AddComponent<MenuController>();
		AudioContainer audioContainer = game.AddComponent<AudioContainer>();
		// The tests expect the start button's click to play the clip named generic, and a met goal
		// to play the one named mission.
		audioContainer.audioClips.Add(new AudioClip { name = "generic" });
		audioContainer.audioClips.Add(new AudioClip { name = "mission" });
		sceneSetting = game.AddComponent<GameCharSceneSetting>();
		// Rewards the tests rely on: 100 coins for Run500, 2 gems for Coin100, 5 gems for
		// Score25K; meeting only Run500 and Score25K earns 100 coins and 5 gems.
		sceneSetting.missionRewards.Add(new MissionReward { mission = MissionsController.MissionList.Run500, hasCoins = true, coinQuantity = 100 });
		sceneSetting.missionRewards.Add(new MissionReward { mission = MissionsController.MissionList.Coin100, hasGems = true, gemQuantity = 2 });
		sceneSetting.missionRewards.Add(new MissionReward { mission = MissionsController.MissionList.Score25K, hasGems = true, gemQuantity = 5 });
		// The missions controller sits on this same object, so the tests read this source through
		// its audio property when a goal sound plays.
		game.AddComponent<AudioSource>();
		missionsController = game.AddComponent<MissionsController>();
		missionsController.gameController = gameController;
		logLabel = game.AddComponent<UILabel>();
		game.AddComponent<LogController>().uiLabel_Log = logLabel;

		player = new GameObject("Player").AddComponent<PlayerController>();
		gameController.playerController = player;

		mainMenu = new GameObject("MainMenu");
		mainMenu.AddComponent<UIViewComponent>().belongsView.Add(UIViewType.MainMenu);
		startButton = AddButton(mainMenu, GuiEvents.GuiEventType.TapToStart);

		// The goals page is shown later; its button prefab has labels on child objects.
		missionsPage = new GameObject("Missions");
		// Inactive while the view's references are filled in; the goal buttons appear only once
		// the host or a test activates the page.
		missionsPage.SetActive(false);
		missionsView = missionsPage.AddComponent<MissionsViewController>();
		missionsView.missionBtnList = new List<GameObject>();
		missionsView.scrollPageTrans = new GameObject("ScrollPage").transform;
		missionsView.scrollPageTrans.parent = missionsPage.transform;
		missionsView.uiDragCam = new GameObject("DragCamera").AddComponent<UIDraggableCamera>();
		GameObject missionBtn = new GameObject("MissionBtn");
		Mission mission = missionBtn.AddComponent<Mission>();
		missionBtn.AddComponent<UIDragCamera>();
		mission.uiLabel_Name = AddChild(missionBtn, "Name").AddComponent<UILabel>();
		mission.uiLabel_Info = AddChild(missionBtn, "Info").AddComponent<UILabel>();
		mission.uiSprite_Done = AddChild(missionBtn, "Done").AddComponent<UISprite>();
		missionsView.go_MissionBtn = missionBtn;

		GameObject version = new GameObject("Version");
		// In Unity, AddComponent on an inactive object delays Awake and OnEnable until activation,
		// so the label reference is set before VersionNum wakes.
		version.SetActive(false);
		versionLabel = version.AddComponent<UILabel>();
		version.AddComponent<VersionNum>().uiLabel_VersionNum = versionLabel;
		version.SetActive(true);

		fps = new GameObject("FPS");
		fps.AddComponent<FPS>();

		character = new GameObject("Character");
		Animation animation = character.AddComponent<Animation>();
		animation.AddClip(new AnimationClip { name = "Idle", length = 1f }, "Idle");
		animation.AddClip(new AnimationClip { name = "Wave", length = 0.5f }, "Wave");
		animation.AddClip(new AnimationClip { name = "Jump", length = 0.8f }, "Jump");
		character.AddComponent<PlayRepeatedAnimations>();
	}

	/// <summary>
	/// A menu button under the view: its click sound's source, then its script.
	/// </summary>
	public static GameObject AddButton(GameObject view, GuiEvents.GuiEventType guiEventType)
	{
		GameObject button = AddChild(view, guiEventType.ToString());
		button.AddComponent<AudioSource>();
		button.AddComponent<GuiEvents>().guiEventType = guiEventType;
		return button;
	}

	public static GameObject AddChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	public void Send(string message)
	{
		// The array is taken before any message goes out, so objects created while handling this
		// message do not get it in this round.
		foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
			go.SendMessage(message);
	}

	/// <summary>
	/// One frame: each object's Update, with the keys pressed in it.
	/// </summary>
	public void Frame(params KeyCode[] keys)
	{
		// Keys count as pressed only during this frame's Update; clearing afterwards keeps them
		// from repeating next Frame.
		Input.keysDown.UnionWith(keys);
		Send("Update");
		Input.keysDown.Clear();
	}
}
