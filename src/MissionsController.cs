/*
 * Tracks achievement goals for a run: Awake loads one cached completion flag per goal from
 * PlayerData and subscribes to GameController run events. Update checks in-run goals every frame
 * while the game is playing, and checkNonGameplayMissions checks character and power-up goals when
 * a run is prepared. Every met goal goes through missionAccomplished, which raises events, plays a
 * sound and records the goal in accomplishedThisRun. GlobalSettings.unlockMissionsAtFinish decides
 * whether the goal is saved and rewarded at once or only by the game-finished handler. Once a
 * cached flag is set, that goal is not reported again until Awake reloads the flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionsController : MonoBehaviour {

	// type of missions
	public enum MissionList 
	{
		Run500,
		Coin100,
		Score25K,
		
		Run1000,
		Run500NoCoin,
		Coin250,
		Score50K,
		
		StarBonus,
		Run2500,
		Coin500,

		Resurrect,
		BasicPowers,
		Score100K,
		Coin750,
		
		Ahead,
		Run2500NoTrip,
		Run1000NoCoin,
		Run5000,

		Run5000NoTrip,
		Score250K,
		Resurrect2,
		Coin1000,

		Score500K,
		FullPowers,
		Char2,
		Score1M,

		Coin2500,
		Char3,
		Run10000,
		Coin5000,

		Score2M500K,
		Score5M,
		Run1MNoPowerUp,
		Score100M,
		
		/// <summary>
		/// Marker for the end of the list, not a goal; both text lookups return "?" for it.
		/// </summary>
		NONE
	}

	// singleton
	private static MissionsController _instance;
	
	// events
	public static event System.Action<MissionList> OnMissionCompleted;
	/// <summary>
	/// Both events are raised from missionAccomplished for each goal: OnMissionUnlocked first, then
	/// the sound plays, then OnMissionCompleted. They fire in both saving modes, so listeners
	/// cannot tell whether the goal is saved yet.
	/// </summary>
	public static event System.Action<MissionList> OnMissionUnlocked;

	/// <summary>
	/// Update reads score, coins, distance and counters from this object every frame, so it must be
	/// assigned before the first playing frame.
	/// </summary>
	public GameController gameController;
	public bool		commitMissionsOnGameOver = false;

	/// <summary>
	/// One cached flag per goal, loaded from PlayerData in Awake so Update can skip finished goals
	/// without querying saved data every frame.
	/// </summary>
	private bool Score100M = false;
	private bool Run1MNoPowerUp = false;
	private bool Score5M = false;
	private bool Score2M500K = false;
	private bool Coin5000 = false;
	private bool Run10000 = false;
	private bool Char3 = false;
	private bool Coin2500 = false;
	private bool Score1M = false;
	private bool Char2 = false;
	private bool FullPowers = false;
	private bool Score500K = false;
	private bool Coin1000 = false;
	private bool Resurrect2 = false;
	private bool Score250K = false;
	private bool Run5000NoTrip = false;
	private bool Run5000 = false;
	private bool Run1000NoCoin = false;
	private bool Run2500NoTrip = false;
	private bool Ahead = false;
	private bool Run500 = false;
	private bool Coin100 = false;
	private bool Score25K = false;
	private bool Run1000 = false;
	private bool Run500NoCoin = false;
	private bool Coin250 = false;
	private bool Score50K = false;
	private bool StarBonus = false;
	private bool Run2500 = false;
	private bool Coin500 = false;
	private bool Resurrect = false;
	private bool BasicPowers = false;
	private bool Score100K = false;
	private bool Coin750 = false;

	/// <summary>
	/// Goals met since the last OnPrepareRun, in the order they were met. Each appears at most once
	/// per run because its cached flag blocks re-entry. The finish handler replays this list when
	/// rewards are deferred.
	/// </summary>
	public List<MissionList> accomplishedThisRun = new List<MissionList>();

	void Awake() {
		// A later instance replaces an earlier one, so GetInstance returns whichever controller
		// ran Awake last.
		_instance = this;
		// Loaded before the listeners are added, so a run prepared before Start sees the saved
		// goals and does not unlock one a second time.
		Score100M = PlayerData.getMission(MissionList.Score100M);
		Run1MNoPowerUp = PlayerData.getMission(MissionList.Run1MNoPowerUp);
		Score5M = PlayerData.getMission(MissionList.Score5M);
		Score2M500K = PlayerData.getMission(MissionList.Score2M500K);
		Coin5000 = PlayerData.getMission(MissionList.Coin5000);
		Run10000 = PlayerData.getMission(MissionList.Run10000);
		Char3 = PlayerData.getMission(MissionList.Char3);
		Coin2500 = PlayerData.getMission(MissionList.Coin2500);
		Score1M = PlayerData.getMission(MissionList.Score1M);
		Char2 = PlayerData.getMission(MissionList.Char2);
		FullPowers = PlayerData.getMission(MissionList.FullPowers);
		Score500K = PlayerData.getMission(MissionList.Score500K);
		Coin1000 = PlayerData.getMission(MissionList.Coin1000);
		Resurrect2 = PlayerData.getMission(MissionList.Resurrect2);
		Score250K = PlayerData.getMission(MissionList.Score250K);
		Run5000NoTrip = PlayerData.getMission(MissionList.Run5000NoTrip);
		Run5000 = PlayerData.getMission(MissionList.Run5000);
		Run1000NoCoin = PlayerData.getMission(MissionList.Run1000NoCoin);
		Run2500NoTrip = PlayerData.getMission(MissionList.Run2500NoTrip);
		Ahead = PlayerData.getMission(MissionList.Ahead);
		Run500 = PlayerData.getMission(MissionList.Run500);
		Coin100 = PlayerData.getMission(MissionList.Coin100);
		Score25K = PlayerData.getMission(MissionList.Score25K);
		Run1000 = PlayerData.getMission(MissionList.Run1000);
		Run500NoCoin = PlayerData.getMission(MissionList.Run500NoCoin);
		Coin250 = PlayerData.getMission(MissionList.Coin250);
		Score50K = PlayerData.getMission(MissionList.Score50K);
		StarBonus = PlayerData.getMission(MissionList.StarBonus);
		Run2500 = PlayerData.getMission(MissionList.Run2500);
		Coin500 = PlayerData.getMission(MissionList.Coin500);
		Resurrect = PlayerData.getMission(MissionList.Resurrect);
		BasicPowers = PlayerData.getMission(MissionList.BasicPowers);
		Score100K = PlayerData.getMission(MissionList.Score100K);
		Coin750 = PlayerData.getMission(MissionList.Coin750);
		addListeners();
	}

	/// <summary>
	/// The static events keep references to this component's handlers, so they are removed here to
	/// stop calls into a destroyed object.
	/// </summary>
	void OnDestroy() {
		removeListeners();
		PlayerData.OnSoundVolumeChanged -= onSoundVolumeChanged;
	}
	
	// Use this for initialization
	void Start () {
		// missionAccomplished plays this clip through the attached AudioSource once for each goal
		// met.
		audio.clip = AudioContainer.getAudioClip("mission");
		audio.volume = PlayerData.settingsSoundVolume;
		// Removed again in OnDestroy; while subscribed, settings changes reach the AudioSource at
		// runtime.
		PlayerData.OnSoundVolumeChanged += onSoundVolumeChanged;
	}

	void addListeners() {
		GameController.OnPrepareRun += onPrepareRun;
		GameController.OnGameFinishedDistance += HandleGameControllerOnGameFinishedDistance;
	}

	void removeListeners() {
		GameController.OnPrepareRun -= onPrepareRun;
		GameController.OnGameFinishedDistance -= HandleGameControllerOnGameFinishedDistance;
	}

	/// <summary>
	/// Clears the list before checking, so progress-based goals met since the last run, such as an
	/// upgrade purchase, land in the new run's list. In deferred mode they are then saved when that
	/// run finishes.
	/// </summary>
	void onPrepareRun() {
		accomplishedThisRun.Clear();
		checkNonGameplayMissions();
	}
	
	/// <summary>
	/// Logs an error but still returns null when no Awake has run, so callers must handle a null
	/// result.
	/// </summary>
	public static MissionsController GetInstance()
	{
		if (_instance == null)
		{
			Debug.LogError("MissionsController uninitialized");
		}
		return _instance;
	}
	
	/// <summary>
	/// Checks goals that depend on saved PlayerData progress rather than the current run. The
	/// checks are independent, so one call can complete several: with 3 characters owned and
	/// neither flag set, Char3 fires and then Char2.
	/// </summary>
	public void checkNonGameplayMissions() 
	{
		// char 3
		if (!Char3 && PlayerData.numCharactersUnlocked >= 3) {
			Char3 = true;
			missionAccomplished(MissionList.Char3);
		}
		// char 2
		if (!Char2 && PlayerData.numCharactersUnlocked >= 2) {
			Char2 = true;
			missionAccomplished(MissionList.Char2);
		}
		// full powers
		if (!FullPowers && 
		    PlayerData.powerupBoost >= 5 &&
		    PlayerData.powerupCoinValues >= 5 &&
		    PlayerData.powerupInvisibility >= 5 &&
		    PlayerData.powerupMagnet >= 5 &&
		    PlayerData.powerupMegaCoin >= 5) 
		{
			// Requires each of the five upgrade levels to be at 5 or more; one level at 4 blocks
			// it. A player meeting this in one call also meets BasicPowers in the check right
			// after.
			FullPowers = true;
			missionAccomplished(MissionList.FullPowers);
		}
		// basic powers
		if (!BasicPowers && 
		    PlayerData.powerupBoost >= 1 &&
		    PlayerData.powerupCoinValues >= 1 &&
		    PlayerData.powerupInvisibility >= 1 &&
		    PlayerData.powerupMagnet >= 1 &&
		    PlayerData.powerupMegaCoin >= 1) 
		{
			BasicPowers = true;
			missionAccomplished(MissionList.BasicPowers);
		}
	}
	
	/// <summary>
	/// Checks in-run goals only while the state is playing, so nothing is counted while paused or
	/// after game over. Several goals can fire in one frame. For example, crossing 5000 meters with
	/// zero stumbles fires Run5000NoTrip, then Run5000, then any lower distance goals not yet set.
	/// </summary>
	void Update() {
		// check
		if (gameController.currentGameState == GameController.gameState.playing) {
			// score 100M
			if (!Score100M && gameController.currentScore >= 100000000) {
				Score100M = true;
				missionAccomplished(MissionList.Score100M);
			}
			// run 1M no power up
			if (!Run1MNoPowerUp && gameController.playerController.distanceTravelled >= 1000000 && gameController.numPowerupsCollected <= 0) 
			{
				// Reached only when the distance is met with no power-ups collected; because the
				// test is <= 0, a negative counter also counts as none.
				Run1MNoPowerUp = true;
				missionAccomplished(MissionList.Run1MNoPowerUp);
			}
			// score 5M
			if (!Score5M && gameController.currentScore >= 5000000) 
			{
				Score5M = true;
				missionAccomplished(MissionList.Score5M);
			}
			// score 2M500K
			if (!Score2M500K && gameController.currentScore >= 2500000) 
			{
				Score2M500K = true;
				missionAccomplished(MissionList.Score2M500K);
			}
			// coin 5000
			if (!Coin5000 && gameController.currentCoins >= 5000) 
			{
				Coin5000 = true;
				missionAccomplished(MissionList.Coin5000);
			}
			// run 10000
			if (!Run10000 && gameController.playerController.distanceTravelled >= 10000) 
			{
				Run10000 = true;
				missionAccomplished(MissionList.Run10000);
			}
			// coin 2500
			if (!Coin2500 && gameController.currentCoins >= 2500) 
			{
				Coin2500 = true;
				missionAccomplished(MissionList.Coin2500);
			}
			// score 1M
			if (!Score1M && gameController.currentScore >= 1000000) 
			{
				Score1M = true;
				missionAccomplished(MissionList.Score1M);
			}
			// score 500K
			if (!Score500K && gameController.currentScore >= 500000) 
			{
				Score500K = true;
				missionAccomplished(MissionList.Score500K);
			}
			// coin 1000
			if (!Coin1000 && gameController.currentCoins >= 1000) 
			{
				Coin1000 = true;
				missionAccomplished(MissionList.Coin1000);
			}
			// resurrect
			if (!Resurrect) {
				// Met when either numResurrectUsed or getContinueTimes() equals exactly 1 during a
				// playing frame; Resurrect2 uses the same test with 2.
				if (gameController.numResurrectUsed == 1 || gameController.getContinueTimes() == 1) {
					Resurrect = true;
					missionAccomplished(MissionList.Resurrect);
				}
			}
			// resurrect2
			if (!Resurrect2) {
				if (gameController.numResurrectUsed == 2 || gameController.getContinueTimes() == 2) {
					Resurrect2 = true;
					missionAccomplished(MissionList.Resurrect2);
				}
			}
			// score 250K
			if (!Score250K && gameController.currentScore >= 250000) 
			{
				Score250K = true;
				missionAccomplished(MissionList.Score250K);
			}
			// run 5000 no trip
			if (!Run5000NoTrip && gameController.playerController.distanceTravelled >= 5000 && gameController.numStumbles == 0) 
			{
				// Depends on numStumbles still being 0 at the moment 5000 meters is passed. A
				// stumble later in the run does not undo a goal already met.
				Run5000NoTrip = true;
				missionAccomplished(MissionList.Run5000NoTrip);
			}
			// run 5000
			if (!Run5000 && gameController.playerController.distanceTravelled >= 5000) 
			{
				Run5000 = true;
				missionAccomplished(MissionList.Run5000);
			}
			// run 1000 no coin
			if (!Run1000NoCoin && gameController.playerController.distanceTravelled >= 1000 && gameController.currentCoins == 0) 
			{
				// Needs currentCoins to be exactly 0 when 1000 meters is passed. One coin picked
				// up before that rules the goal out for this run.
				Run1000NoCoin = true;
				missionAccomplished(MissionList.Run1000NoCoin);
			}
			// run 2500 no trip
			if (!Run2500NoTrip && gameController.playerController.distanceTravelled >= 2500 && gameController.numStumbles == 0) 
			{
				Run2500NoTrip = true;
				missionAccomplished(MissionList.Run2500NoTrip);
			}
			// ahead
			if (!Ahead && gameController.isAheadUsed) 
			{
				Ahead = true;
				missionAccomplished(MissionList.Ahead);
			}
			// run 500
			if (!Run500 && gameController.playerController.distanceTravelled >= 500) 
			{
				Run500 = true;
				missionAccomplished(MissionList.Run500);
			}
			// coin 100
			if (!Coin100 && gameController.currentCoins >= 100) 
			{
				Coin100 = true;
				missionAccomplished(MissionList.Coin100);
			}
			// score 25K
			if (!Score25K && gameController.currentScore >= 25000) 
			{
				Score25K = true;
				missionAccomplished(MissionList.Score25K);
			}
			// run 1000
			if (!Run1000 && gameController.playerController.distanceTravelled >= 1000) 
			{
				Run1000 = true;
				missionAccomplished(MissionList.Run1000);
			}
			// run 500 no coin
			if (!Run500NoCoin && gameController.playerController.distanceTravelled >= 500 && gameController.currentCoins == 0) 
			{
				Run500NoCoin = true;
				missionAccomplished(MissionList.Run500NoCoin);
			}
			// coin 250
			if (!Coin250 && gameController.currentCoins >= 250) 
			{
				Coin250 = true;
				missionAccomplished(MissionList.Coin250);
			}
			// score 50K
			if (!Score50K && gameController.currentScore >= 50000) 
			{
				Score50K = true;
				missionAccomplished(MissionList.Score50K);
			}
			// score 100K
			if (!Score100K && gameController.currentScore >= 100000) 
			{
				Score100K = true;
				missionAccomplished(MissionList.Score100K);
			}
			// run 2500
			if (!Run2500 && gameController.playerController.distanceTravelled >= 2500) 
			{
				Run2500 = true;
				missionAccomplished(MissionList.Run2500);
			}
			// coin 500
			if (!Coin500 && gameController.currentCoins >= 500) 
			{
				Coin500 = true;
				missionAccomplished(MissionList.Coin500);
			}
			// coin 750
			if (!Coin750 && gameController.currentCoins >= 750) 
			{
				Coin750 = true;
				missionAccomplished(MissionList.Coin750);
			}
			// star bonus
			if (!StarBonus && gameController.starSegmentLevel >= 3) 
			{
				StarBonus = true;
				missionAccomplished(MissionList.StarBonus);
			}
		}
	}
	
	/// <summary>
	/// Returns the display title for a goal; NONE and any integer cast outside the enum return "?".
	/// </summary>
	public static string getMissionName(MissionList mission) {
		switch(mission) {
		case MissionList.Run500:
			return "Amateur Jogger"; 
		case MissionList.Coin100:
			return "Spare Change?"; 
		case MissionList.Score25K:
			return "Explorer"; 
		case MissionList.Run1000: 
			return "Average Jogger"; 
		case MissionList.Run500NoCoin: 
			return "Poor Run"; 
		case MissionList.Coin250:
			return "Saving Up"; 
		case MissionList.Score50K:
			return "Collector"; 
		case MissionList.StarBonus:
			return "Bonus FTW!"; 
		case MissionList.Run2500:
			return "Survivor"; 
		case MissionList.Coin500:
			return "Save Some More!"; 
		case MissionList.Resurrect:
			return "Resurrected!"; 
		case MissionList.BasicPowers:
			return "All Prepped"; 
		case MissionList.Score100K:
			return "Running Hero"; 
		case MissionList.Coin750:
			return "Coin Grabber"; 
		case MissionList.Ahead:
			return "Getting Ahead"; 
		case MissionList.Run2500NoTrip: 
			return "Stone Feet"; 
		case MissionList.Run1000NoCoin:
			return "Money Is Evil"; 
		case MissionList.Run5000:
			return "The Marathon"; 
		case MissionList.Run5000NoTrip:
			return "Looking Ahead"; 
		case MissionList.Score250K:
			return "The Legend"; 
		case MissionList.Resurrect2:
			return "Resurrected Again!"; 
		case MissionList.Coin1000:
			return "The Baller"; 
		case MissionList.Score500K:
			return "The Supreme Legend"; 
		case MissionList.FullPowers:
			return "Power Runner"; 
		case MissionList.Char2:
			return "A Companion"; 
		case MissionList.Score1M:
			return "The Extreme Legend"; 
		case MissionList.Coin2500: 
			return "Money is Gold";
		case MissionList.Char3:
			return "The Three Muskateers"; 
		case MissionList.Run10000:
			return "Around The World!"; 
		case MissionList.Coin5000:
			return "Money is Life"; 
		case MissionList.Score2M500K:
			return "The Extraordinary"; 
		case MissionList.Score5M:
			return "Is That Even Possible?"; 
		case MissionList.Run1MNoPowerUp:
			return "The Iron Runner"; 
		case MissionList.Score100M:
			return "Off The Chart!";
		default:
			return "?";
		}
	}
	
	/// <summary>
	/// Returns the description text. Its numbers are written separately from the thresholds in
	/// Update, so changing a threshold there needs a matching change here.
	/// </summary>
	public static string getMissionInfo(MissionList mission) {
		switch(mission) {
			
		case MissionList.Run500:
			return "Run 500 meters"; 	
		case MissionList.Coin100:
			return "Collect 100 coins";
		case MissionList.Score25K:
			return "Score 25000 points";
		
		case MissionList.Run1000:
			return "Run 1000 meters";
		case MissionList.Run500NoCoin: 
			return "Collect 0 coins within 500 meters";
		case MissionList.Coin250:
			return "Collect 250 coins"; 
		case MissionList.Score50K:
			return "Score 50000 points"; 
			
		case MissionList.StarBonus:
			return "Fill Star Meter 3 times in a row"; 
		case MissionList.Run2500: 
			return "Run 2500 meters";
		case MissionList.Coin500:
			return "Collect 500 coins"; 
			
		case MissionList.Resurrect:
			return "Use Resurrection 1 time"; 
		case MissionList.BasicPowers:
			return "Upgrade all Power Ups to level 1";
		case MissionList.Score100K:
			return "Score 100000 points"; 
		case MissionList.Coin750:
			return "Collect 750 coins"; 
			
		case MissionList.Ahead:
			return "Use an Ahead Power Ups"; 
		case MissionList.Run2500NoTrip:
			return "Run 2500 meters without tripping"; 
		case MissionList.Run1000NoCoin:
			return "Collect 0 coins within 1000 meters"; 
			
		case MissionList.Run5000:
			return "Run 5000 meters"; 
		case MissionList.Run5000NoTrip:
			return "Run 5000 meters without tripping"; 
		case MissionList.Score250K:
			return "Score 250000 points"; 
			
		case MissionList.Resurrect2:
			return "Use Resurrection 2 times"; 
		case MissionList.Coin1000: 
			return "Collect 1000 coins";
		case MissionList.Score500K:
			return "Score 500000 points"; 
			
		case MissionList.FullPowers:
			return "Upgrade all Power Ups to max level"; 
		case MissionList.Char2:
			return "Own 2 characters";
		case MissionList.Score1M:
			return "Score 1000000 points"; 
			
		case MissionList.Coin2500:
			return "Collect 2500 coins"; 
		case MissionList.Char3:
			return "Own 3 characters"; 
		case MissionList.Run10000:
			return "Run 10000 meters";
			
		case MissionList.Coin5000:
			return "Collect 5000 coins"; 
		case MissionList.Score2M500K:
			return "Score 2500000 points"; 
		case MissionList.Score5M:
			return "Score 5000000 points"; 
			
		case MissionList.Run1MNoPowerUp:
			return "Run 1 mil meters without Power Ups"; 
		case MissionList.Score100M:
			return "Score 100000000 points"; 
		default:
			return "?";
		}
	}
	
	/// <summary>
	/// In immediate mode (unlockMissionsAtFinish false), this saves and rewards the goal here. In
	/// deferred mode, the events, sound and list entry still happen now, but saving and the reward
	/// wait for HandleGameControllerOnGameFinishedDistance.
	/// </summary>
	void missionAccomplished(MissionList mission) {
		// Logged by enum name, so renaming a value changes the logged text.
		FlurryController.LogEvent("Mission Accomplished", "Type", mission.ToString());
		// Saved before the events are raised, so a listener that reads PlayerData already sees the
		// goal as done.
		if (!GlobalSettings.GetInstance().unlockMissionsAtFinish) {
			PlayerData.setMission(mission, true);
		}
		// The null checks skip raising an event that has no subscribers, which would otherwise
		// throw.
		if (OnMissionUnlocked != null){
			OnMissionUnlocked(mission);
		}
		audio.Play();

		if (OnMissionCompleted != null) {
			OnMissionCompleted(mission);
		}

		// Appended in both modes. In immediate mode the finish handler ignores the list, so the
		// goal is not saved or rewarded a second time.
		accomplishedThisRun.Add(mission);
		if (!GlobalSettings.GetInstance().unlockMissionsAtFinish) {
			getReward(mission);
		}
	}
	
	void onSoundVolumeChanged(float v) {
		audio.volume = v;
	}

	/// <summary>
	/// Handles GameController.OnGameFinishedDistance; the int argument is not used. The list is
	/// cleared only in onPrepareRun, so each time this runs in deferred mode it saves and rewards
	/// every listed goal, in the order met.
	/// </summary>
	void HandleGameControllerOnGameFinishedDistance (int obj)
	{
		// If the run never reaches this event, goals met in deferred mode are not saved, yet their
		// cached flags stay set until the next Awake reloads them.
		if (GlobalSettings.GetInstance().unlockMissionsAtFinish) {
			foreach (var mission in accomplishedThisRun) {
				PlayerData.setMission(mission, true);
				getReward(mission);
			}
		}
	}

	/// <summary>
	/// Looks up the configured reward; null means the goal pays nothing. If
	/// saveMissionRewardsNonProgressively is set, gems and coins go to the current run through
	/// GameController; otherwise they are added straight to PlayerData totals.
	/// </summary>
	void getReward(MissionList mission) {
		MissionReward reward = GameCharSceneSetting.GetGameCharSceneSetting().getMissionReward(mission);
		if (reward == null) {
			return;
		}
		if (reward.hasGems) {
			if (GlobalSettings.GetInstance().saveMissionRewardsNonProgressively) {
				GameController.GetInstance().AddCurrentGems(reward.gemQuantity);
			} else {
				PlayerData.gems += reward.gemQuantity;
			}
		}
		// Gems and coins are checked separately, so a reward may pay both, one or neither. Example
		// on the PlayerData path: coinQuantity 50 raises currency from 200 to 250.
		if (reward.hasCoins) {
			if (GlobalSettings.GetInstance().saveMissionRewardsNonProgressively) {
				GameController.GetInstance().AddCurrentCoins(reward.coinQuantity);
			} else {
				PlayerData.currency += reward.coinQuantity;
			}
		}
	}

}
