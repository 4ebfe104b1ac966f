using UnityEngine;

/// <summary>
/// The in-game log: each message is a line of the scene's log label.
/// </summary>
public class LogController : MonoBehaviour
{
	private static LogController _instance;

	public UILabel uiLabel_Log;

	void Awake()
	{
		_instance = this;
	}

	public static void Log(string message)
	{
		if (_instance == null)
			return;
		_instance.uiLabel_Log.text += message + "\n";
	}
}
