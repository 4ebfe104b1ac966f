using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and empty PlayerPrefs.
/// </summary>
public abstract class SceneTest : IDisposable
{
	public void Dispose()
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			UnityEngine.Object.Destroy(go);
		PlayerPrefs.DeleteAll();
		Time.deltaTime = 1f / 60f;
	}

	/// <summary>
	/// The scene, started, with the Start button clicked.
	/// </summary>
	protected static Scene StartRun()
	{
		Scene scene = new Scene();
		scene.Send("Start");
		scene.startButton.SendMessage("OnClick");
		return scene;
	}

	protected static void Reach(Scene scene, float distance, int coins, int score)
	{
		scene.player.distanceTravelled = distance;
		scene.gameController.currentCoins = coins;
		scene.gameController.currentScore = score;
		scene.Frame();
	}

	protected static string Console(Action action)
	{
		StringWriter output = new StringWriter();
		TextWriter before = System.Console.Out;
		System.Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			System.Console.SetOut(before);
		}
		return output.ToString();
	}
}
