// The start: plays one run in the scene, with the distance, coins and score given as arguments.
using System;
using UnityEngine;

int distance = args.Length > 0 ? int.Parse(args[0]) : 600;
int coins = args.Length > 1 ? int.Parse(args[1]) : 120;
int score = args.Length > 2 ? int.Parse(args[2]) : 30000;

Scene scene = new Scene();
scene.Send("Start");
scene.Frame();
scene.startButton.SendMessage("OnClick");

// Gameplay is not in these scripts: the run's stats grow over 60 frames to the values given.
const int frames = 60;
for (int i = 1; i <= frames; i++)
{
	scene.player.distanceTravelled = (float)distance * i / frames;
	scene.gameController.currentCoins = coins * i / frames;
	scene.gameController.currentScore = score * i / frames;
	scene.Frame();
}
scene.gameController.guiEvent(GuiEvents.GuiEventType.GameOver);

Console.WriteLine();
Console.WriteLine("Goals met in the run:");
foreach (MissionsController.MissionList mission in scene.missionsController.accomplishedThisRun)
	Console.WriteLine("  " + MissionsController.getMissionName(mission) + " (" + mission + ")");
Console.WriteLine("Coins: " + PlayerData.currency + ", gems: " + PlayerData.gems);

Console.WriteLine("Goals page:");
scene.missionsPage.SetActive(true);
for (int i = 0; i < 5; i++)
{
	Mission row = scene.missionsView.missionBtnList[i].GetComponent<Mission>();
	Console.WriteLine(string.Format("  {0,6}  {1,-16} {2,-26} {3}", (int)row.transform.localPosition.y, row.uiLabel_Name.text, row.uiLabel_Info.text, row.uiSprite_Done.enabled ? "done" : ""));
}
Console.WriteLine("Version label: " + scene.versionLabel.text);
scene.fps.SendMessage("OnGUI");
