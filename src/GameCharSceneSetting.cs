using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's settings: the goals' rewards.
/// </summary>
public class GameCharSceneSetting : MonoBehaviour
{
	private static GameCharSceneSetting _instance;

	public List<MissionReward> missionRewards = new List<MissionReward>();

	void Awake()
	{
		_instance = this;
	}

	public static GameCharSceneSetting GetGameCharSceneSetting()
	{
		if (_instance == null)
		{
			Debug.LogError("GameCharSceneSetting uninitialized");
		}
		return _instance;
	}

	/// <summary>
	/// That goal's reward, or null when none is configured.
	/// </summary>
	public MissionReward getMissionReward(MissionsController.MissionList mission)
	{
		return missionRewards.Find(reward => reward.mission == mission);
	}
}
