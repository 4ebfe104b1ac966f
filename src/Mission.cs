using UnityEngine;

/// <summary>
/// On the goal button prefab: shows one goal's name, description, and a done mark once it is met.
/// </summary>
public class Mission : MonoBehaviour
{
	public UILabel uiLabel_Name;
	public UILabel uiLabel_Info;
	public UISprite uiSprite_Done;

	public void init(MissionsController.MissionList mission)
	{
		uiLabel_Name.text = MissionsController.getMissionName(mission);
		uiLabel_Info.text = MissionsController.getMissionInfo(mission);
		uiSprite_Done.enabled = PlayerData.getMission(mission);
	}
}
