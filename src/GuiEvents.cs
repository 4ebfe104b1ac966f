/*
 * Sends a button's configured event type to the scene's GameController with a click sound, but
 * only when the button belongs to the view or game state now showing. Awake finds the controller
 * and walks up the parents to the nearest UIViewComponent to copy its view list. OnEnable records
 * the game state that is current when the button is enabled. Buttons with no owning view are gated
 * on that recorded state instead.
 */
using UnityEngine;
using System.Collections.Generic;
public class GuiEvents : MonoBehaviour 
{
	public enum GuiEventType
	{
		TapToStart, // Pre game
		Pause, // In Game
		Resume,
		MainMenu, Options, Mission, Store, GameOver, Stats,
		PostScoreFB, IAP, CharacterStore, LeaderBoard, Ranking,
		ToPreviousState, Restart, // Post Game
		DailyBonus,
		CharStoreToStart,BackMenuFromCharacterStore,BackMenuFromGameOver, 	// Anomalies
		Privacy, Continue,MissionReport, LikeFacebook, Unpause, IAPPopup, RemoveView, IAPPop, FBRanking, AddEnergy,
		Poke, Referral, GPGSLeaderboard, ChangeCamera, FreeGift, WinPrize, EarnCoins, ConfirmWinPrize
	}
	public GuiEventType guiEventType;
	//游戏逻辑控制器
	private GameController		_gameController;
	private AudioClip audioClip;
	//按钮所属状态
	private GameController.gameState belongState;
	private List<UIViewType> belongsView;
	public bool isBackBtn;

	#region MonoBehaviour
	void Start ()
	{
		audioClip = AudioContainer.getAudioClip ("generic");

	}
	void OnClick ()
	{
		// When GetTopView reports a view other than None, that view must be listed; otherwise
		// currentView must be.
		if(belongsView!=null)
		{
			if(MenuController.GetInstance().GetTopView() != UIViewType.None)
			{
				if(!belongsView.Contains(MenuController.GetInstance().GetTopView()))
				{
					return;
				}
			}
			else
			{
				if(!belongsView.Contains(MenuController.GetInstance().currentView))
					return;
			}
		}
		else
		{
			if(belongState != _gameController.currentGameState)
				return;
		}
		
		
		if (_gameController != null)
		{
			gameObject.audio.volume = PlayerData.settingsSoundVolume;
			this.audio.clip = audioClip;
			if (this.audio.clip != null)
				audio.Play ();
			_gameController.guiEvent(guiEventType);
		}
	}
	void OnEnable()
	{
		belongState = _gameController.currentGameState;
	}
	void Awake ()
	{
		_gameController = FindObjectOfType(typeof(GameController)) as GameController;
		Transform parentsTransform = transform.parent;
		while(parentsTransform != null)
		{
			UIViewComponent viewComponent=null;
			if((viewComponent = parentsTransform.gameObject.GetComponent<UIViewComponent>()) !=null)
			{
				belongsView = viewComponent.belongsView;
				break;
			}
			
			parentsTransform = parentsTransform.parent;
		}
		
	}
	void Update ()
	{
		// Escape acts as a click only for back buttons whose view list holds the top view, and
		// OnClick's own checks still apply.
		if(isBackBtn && Input.GetKeyDown(KeyCode.Escape) && belongsView != null && belongsView.Contains(MenuController.GetInstance().GetTopView()))
		{
			OnClick();
		}
	}
	#endregion
}
