using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On a view's root: the views that the buttons under it belong to.
/// </summary>
public class UIViewComponent : MonoBehaviour
{
	public List<UIViewType> belongsView = new List<UIViewType>();
}
