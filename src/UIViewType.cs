/// <summary>
/// None, value 0, means no view or popup is showing.
/// </summary>
public enum UIViewType
{
	None, MainMenu, Options, Mission, Store, GameOver, Stats, CharacterStore, IAPPopup
}
