using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the current view and the popups shown on top of it.
/// </summary>
public class MenuController : MonoBehaviour
{
	private static MenuController _instance;

	public UIViewType currentView = UIViewType.MainMenu;
	private List<UIViewType> _popups = new List<UIViewType>();

	void Awake()
	{
		_instance = this;
	}

	public static MenuController GetInstance()
	{
		if (_instance == null)
		{
			Debug.LogError("MenuController uninitialized");
		}
		return _instance;
	}

	/// <summary>
	/// The popup on top, or None.
	/// </summary>
	public UIViewType GetTopView()
	{
		if (_popups.Count == 0)
			return UIViewType.None;
		return _popups[_popups.Count - 1];
	}

	public void ShowPopup(UIViewType view)
	{
		_popups.Add(view);
	}

	public void RemoveTopView()
	{
		if (_popups.Count > 0)
			_popups.RemoveAt(_popups.Count - 1);
	}
}
