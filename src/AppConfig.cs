/// <summary>
/// The app's settings, from Resources/AppConfig.json.
/// </summary>
[System.Serializable]
public class AppConfig
{
	public string version;
}
