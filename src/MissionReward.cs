/// <summary>
/// The reward that the scene configures for one goal.
/// </summary>
[System.Serializable]
public class MissionReward
{
	public MissionsController.MissionList mission;
	public bool hasGems;
	public int gemQuantity;
	public bool hasCoins;
	public int coinQuantity;
}
