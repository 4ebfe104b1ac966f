/*
 * Builds the scrollable goal list. On first enable it destroys any existing buttons, lists every
 * MissionList value below NONE, and creates one button per goal under scrollPageTrans. The buttons
 * are stacked downward btnDistance apart, and each is initialized with its goal and linked to the
 * shared drag camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionsViewController : MonoBehaviour {

	public List<GameObject>	missionBtnList;
	public GameObject		go_MissionBtn;
	public Transform		scrollPageTrans;
	public UIDraggableCamera uiDragCam;
	public float btnDistance = 110;

	private List<MissionsController.MissionList>	_missionsList = new List<MissionsController.MissionList>();

	void OnEnable(){
		// Buttons already exist, so re-enabling keeps them; initMissionPage forces a rebuild.
		if (missionBtnList.Count >0){return;}

		initMissionPage();
	}

	public void initMissionPage(){
		reset();
		getMissionList();
		genMissionBtn();
	}
	
	void getMissionList(){
		_missionsList.Clear();
		for (int i=0; i< ((int)MissionsController.MissionList.NONE); ++i){
			_missionsList.Add((MissionsController.MissionList)i);	
		}
	}

	void genMissionBtn(){
		for (int i=0; i< _missionsList.Count; ++i){
			missionBtnList.Add((GameObject)Instantiate(go_MissionBtn));
			missionBtnList[i].transform.parent = scrollPageTrans;
			missionBtnList[i].transform.localScale = Vector3.one;
			// Button i sits at y = -i * btnDistance; for example, index 3 with 110 is placed at
			// -330.
			missionBtnList[i].transform.localPosition = new Vector3(0,-(i*btnDistance) ,0);
			Mission scriptMission = missionBtnList[i].GetComponent<Mission>();
			scriptMission.init(_missionsList[i]);
			UIDragCamera dragCam = missionBtnList[i].GetComponent<UIDragCamera>();
			dragCam.draggableCamera = uiDragCam;
		}
	}

	void reset(){
		if (missionBtnList.Count <=0){return;}
		// Runs from the end so removing an entry never shifts the ones still to be visited.
		for (int i=missionBtnList.Count-1; i>=0;--i){
			Destroy(missionBtnList[i]);	
			missionBtnList.RemoveAt(i);	
		}
	}
}
