// Stand-in for NGUI, a UI package that no registry serves: the widgets and the tweener base that
// src/ calls. Labels and textures only hold their values; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
}

public class UITexture : MonoBehaviour
{
	public Material material;
}

public class UIDraggableCamera : MonoBehaviour
{
}

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}

// Runs a tween from factor 0 to 1 over its duration, one Update a frame, and disables itself at the end.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	private float factor;

	void Update()
	{
		factor += Time.deltaTime / duration;
		if (factor >= 1f)
		{
			Sample(1f, true);
			enabled = false;
		}
		else
		{
			Sample(factor, false);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(factor, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Gets or adds the tween on the object, and restarts it from 0 over the duration.
	static public T Begin<T>(GameObject go, float duration) where T : UITweener, new()
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.factor = 0f;
		comp.enabled = true;
		return comp;
	}
}
