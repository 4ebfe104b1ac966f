/*
 * Holds tunable gameplay values on one MonoBehaviour reached through static GetInstance. Awake
 * registers the component and snapshots the base speed and timing values. The set* methods rescale
 * public fields from those snapshots, multiplying speeds and dividing durations, so repeated calls
 * never compound. Most values are plain public fields, a few are wrapped in properties, and the
 * StaminaPerGame setter also raises a static change event.
 */
using UnityEngine;

public class GlobalSettings : MonoBehaviour
{
	//The 1.0 value of each parameters.
	public float playerSpeedStart = 1.5f;
	public float playerSpeedMax = 2.0f;
	public float playerBoostingSpeed = 2.1f;
	public float playerSpeedIncrement = 0.0025f;
	public bool playerSpeedUseLerp = false;
	public float playerSpeedLerp = 2.5f;
	public float playerCameraWobbleFactor = 0f;		//	it's best not to use this property.
	public float playerTiltSensitivity = 0.1f;
	public AnimationCurve playerDefaultJumpCurve;
	public float playerSpeedJump = 2.25f;
	public float playerSpeedDuck = 1f;
	public float playerSpeedStumble = 2f;
	public float playerStumbleSlowFactor = 2f;

	public float coinCollectDistance = 0.1024f;
	public float coinMagnetCollectDistance = 0.2048f;
	public float coinMagnetAttractDistance = 8f;
	public float powerupAppearChance = 0.25f;
	public bool hasPlayerDefaultJumpCurve = false;
	public float playerJumpTime = 0.88f;
	public float playerDuckTime = 1f;
	public float playerStumbleTime = 0.5f;
	public bool noChaserDeaths = false;
	public float playerJumpHeight = 1f;
	public float staminaPerGame = 60f;
	public float staminaDrainPerSecond = 1.15f;
	public float staminaSpawnTime = 10f;
	public float staminaPerPowerup = 10f;
	public float staminaPenaltyOnStumble = 0.05f;
	public int roadDistancePerCell = 10;
	public int numCellsToSwitchTheme = 100;

	/// <summary>
	/// Raised only by the StaminaPerGame setter; writing the staminaPerGame field directly notifies
	/// no one.
	/// </summary>
	public static System.Action<float> StaminaPerGameChanged;
	public bool flightMode = false;
	public float flightHeight = 3f;
	public float _playerFlightLerp = 20f;
	public float _coinFlightLerp = 20f;
	public bool unlockMissionsAtFinish = false;
	public bool saveStatsAtQuit = false;
	public bool saveMissionRewardsNonProgressively = false;

	public bool hasIncreasingDifficulty = false;
	/// <summary>
	/// Paired index by index with endDifficulty; both arrays hold 22 entries.
	/// </summary>
	public float[] startDifficulty = new float[]{
		20f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f};
	public float[] endDifficulty = new float[]{
		0f, 4f, 4f, 2.5f, 3f, 3f, 2f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f};
	public float difficultyLerp = 2.5f;

	string playerSpeedLerp_s = "2";
	string difLerp_s = "0.25";
	string staminaPerGame_s = "60";
	string staminaDrainPerSecond_s = "1.2";
	string staminaSpawnTime_s = "10";
	string staminaPerPowerup_s = "10";
	/// <summary>
	/// Text buffer for OnGUI2's penalty field, entered as a percentage, so the initial "5" matches
	/// the 0.05 default.
	/// </summary>
	string staminaPenalty_s = "5";

	bool _toggleGUI = false;
	public GUISkin skin;
	bool _toggleStamina = false;


	private static GlobalSettings _Instance;
	/// <summary>
	/// Baseline copies filled by Awake; the set* methods always scale from these, so setSpeed(2)
	/// then setSpeed(3) gives playerSpeedStart 4.5, not 9.
	/// </summary>
	private float _playerSpeedStart;
	private float _playerSpeedMax;
	private float _playerBoostingSpeed;
	private float _playerSpeedIncrement;
	private float _playerSpeedJump;
	private float _playerSpeedDuck;
	private float _playerSpeedStumble;
	private float _playerJumpTime;
	private float _playerDuckTime;
	private float _playerStumbleTime;

	/// <summary>
	/// Logs an error when an instance is already registered, but still replaces it with s.
	/// </summary>
	public static void SetInstance(GlobalSettings s)
	{
		if (_Instance != null)
		{
			Debug.LogError("GlobalSettings already has an instance");
		}
		_Instance = s;
	}

	/// <summary>
	/// Before Awake or SetInstance has run, this logs an error and returns null.
	/// </summary>
	public static GlobalSettings GetInstance()
	{
		if (_Instance == null)
		{
			Debug.LogError("GlobalSettings uninitialized");
		}
		return _Instance;
	}

	public bool PlayerSpeedUseLerp
	{
		get {
			return playerSpeedUseLerp;
		}

		set {
			playerSpeedUseLerp = value;
		}
	}

	public float PlayerSpeedLerp
	{
		get {
			return playerSpeedLerp;
		}

		set {
			playerSpeedLerp = value;
		}
	}

	public float CoinMagenetAttractDistance
	{
		get {
			return coinMagnetAttractDistance;
		}

		set {
			coinMagnetAttractDistance = value;
		}
	}

	public float PlayerJumpHeight
	{
		get {
			return playerJumpHeight;
		}

		set {
			playerJumpHeight = value;
		}
	}

	public float StaminaPerGame
	{
		get {
			return staminaPerGame;
		}

		set {
			staminaPerGame = value;
			if (StaminaPerGameChanged != null)
				StaminaPerGameChanged(value);
		}
	}

	public int NumCellsPerTheme
	{
		get {
			return numCellsToSwitchTheme;
		}

		set {
			numCellsToSwitchTheme = value;
		}
	}

	public bool FlightMode
	{
		get {
			return flightMode;
		}

		set {
			flightMode = value;
		}
	}

	public float FlightHeight
	{
		get {
			return flightHeight;
		}

		set {
			flightHeight = value;
		}
	}
	#region	MonoBehaviour
	/// <summary>
	/// Assigns the instance directly, without SetInstance's duplicate check; the snapshots below
	/// hold the field values at load, and all later scaling is relative to them.
	/// </summary>
	void Awake()
	{
		_Instance = this;

		//save initial speed parameters.
		//never change _speed.
		_playerSpeedStart = playerSpeedStart;
		_playerSpeedMax = playerSpeedMax;
		_playerBoostingSpeed = playerBoostingSpeed;
		_playerSpeedJump = playerSpeedJump;
		_playerSpeedDuck = playerSpeedDuck;
		_playerSpeedStumble = playerSpeedStumble;
		_playerJumpTime = playerJumpTime;
		_playerDuckTime = playerDuckTime;
		_playerStumbleTime = playerStumbleTime;
		_playerSpeedIncrement = playerSpeedIncrement;
	}

	void OnGUI2()
	{
		GUI.skin = skin;
		GUILayout.BeginVertical();
		GUILayout.Label ("Stumble Penalty:" + staminaPenaltyOnStumble);

		staminaPenalty_s = GUILayout.TextField (staminaPenalty_s);
		float stumblePenalty = -1;

		// A failed parse leaves the penalty unchanged, and so does typing exactly -1; otherwise
		// the text is read as a percent, so 5 becomes 0.05.
		if (float.TryParse (staminaPenalty_s, out stumblePenalty) && stumblePenalty != -1)
			staminaPenaltyOnStumble = stumblePenalty / 100;

		GUILayout.EndVertical();
	}
	#endregion
	/// <summary>
	/// Scales every speed by s and divides the jump, duck and stumble durations by s, so with
	/// default values and s = 2, playerSpeedStart goes from 1.5 to 3 and playerJumpTime from 0.88
	/// to 0.44; s must be nonzero, and playerSpeedIncrement is left to setSpeedInc.
	/// </summary>
	public void setSpeed(float s)
	{
		//set speed parameters.
		playerSpeedStart = _playerSpeedStart * s;
		playerSpeedMax = _playerSpeedMax * s;
		playerBoostingSpeed = _playerBoostingSpeed * s;
		playerSpeedJump = _playerSpeedJump * s;
		playerSpeedDuck = _playerSpeedDuck * s;
		playerSpeedStumble = _playerSpeedStumble * s;
		playerDuckTime = _playerDuckTime / s;
		playerJumpTime = _playerJumpTime / s;
		playerStumbleTime = _playerStumbleTime / s;
	}

	/// <summary>
	/// Each single setter rescales one field from its baseline, replacing whatever setSpeed last
	/// put there.
	/// </summary>
	public void setSpeedStart(float s)
	{
		playerSpeedStart = _playerSpeedStart * s;
	}

	public void setSpeedMax(float s)
	{
		playerSpeedMax = _playerSpeedMax * s;
	}

	public void setSpeedInc(float s)
	{
		playerSpeedIncrement = _playerSpeedIncrement * s;
	}

	/// <summary>
	/// A larger s shortens the duration: s = 2 turns 0.88 into 0.44.
	/// </summary>
	public void setJumpSpeed(float s)
	{
		playerJumpTime = _playerJumpTime /  s;
	}

	public void setDuckSpeed(float s)
	{
		playerDuckTime = _playerDuckTime  / s;
	}
}
