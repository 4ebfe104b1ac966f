/*
 * Static properties that read each value from PlayerPrefs with a default and write it straight
 * back, with no cached copy, so every get is a fresh read. Goals are stored as 0 or 1 ints;
 * setting the sound volume also raises OnSoundVolumeChanged.
 */
using UnityEngine;

/// <summary>
/// The player's saved data, read from and written to PlayerPrefs.
/// </summary>
public static class PlayerData
{
	public static event System.Action<float> OnSoundVolumeChanged;

	public static bool getMission(MissionsController.MissionList mission)
	{
		// The key is Mission plus the enum name, e.g. MissionRun500; a missing key reads 0, so
		// only a saved 1 counts as met.
		return PlayerPrefs.GetInt("Mission" + mission, 0) == 1;
	}

	public static void setMission(MissionsController.MissionList mission, bool accomplished)
	{
		PlayerPrefs.SetInt("Mission" + mission, accomplished ? 1 : 0);
	}

	/// <summary>
	/// The saved count of runs with that character.
	/// </summary>
	public static int GetNumCharacterUsed(string character)
	{
		return PlayerPrefs.GetInt("CharacterUsed" + character, 0);
	}

	// The first character is owned from the start.
	public static int numCharactersUnlocked
	{
		get { return PlayerPrefs.GetInt("numCharactersUnlocked", 1); }
		set { PlayerPrefs.SetInt("numCharactersUnlocked", value); }
	}

	public static int powerupBoost
	{
		get { return PlayerPrefs.GetInt("powerupBoost", 0); }
		set { PlayerPrefs.SetInt("powerupBoost", value); }
	}

	public static int powerupCoinValues
	{
		get { return PlayerPrefs.GetInt("powerupCoinValues", 0); }
		set { PlayerPrefs.SetInt("powerupCoinValues", value); }
	}

	public static int powerupInvisibility
	{
		get { return PlayerPrefs.GetInt("powerupInvisibility", 0); }
		set { PlayerPrefs.SetInt("powerupInvisibility", value); }
	}

	public static int powerupMagnet
	{
		get { return PlayerPrefs.GetInt("powerupMagnet", 0); }
		set { PlayerPrefs.SetInt("powerupMagnet", value); }
	}

	public static int powerupMegaCoin
	{
		get { return PlayerPrefs.GetInt("powerupMegaCoin", 0); }
		set { PlayerPrefs.SetInt("powerupMegaCoin", value); }
	}

	public static int gems
	{
		get { return PlayerPrefs.GetInt("gems", 0); }
		set { PlayerPrefs.SetInt("gems", value); }
	}

	public static int currency
	{
		// Callers add with +=, which reads the saved value and writes the sum back.
		get { return PlayerPrefs.GetInt("currency", 0); }
		set { PlayerPrefs.SetInt("currency", value); }
	}

	public static float settingsSoundVolume
	{
		get { return PlayerPrefs.GetFloat("settingsSoundVolume", 1f); }
		set {
			PlayerPrefs.SetFloat("settingsSoundVolume", value);
			// Raised after the value is stored, so a listener reading settingsSoundVolume sees the
			// new value; it fires even when the value did not change.
			if (OnSoundVolumeChanged != null)
				OnSoundVolumeChanged(value);
		}
	}
}
