using UnityEngine;

public class AppConfigController
{
	private static AppConfig _currentAppConfig;

	/// <summary>
	/// Loads the app config once, from the AppConfig text asset in Resources.
	/// </summary>
	public static AppConfig GetCurrentAppConfig()
	{
		if (_currentAppConfig == null)
		{
			_currentAppConfig = JsonUtility.FromJson<AppConfig>(Resources.Load<TextAsset>("AppConfig").text);
		}
		return _currentAppConfig;
	}
}
