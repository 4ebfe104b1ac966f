/*
 * Fades only the material's _Emission color from its current value to a target. Begin captures the
 * start from the material, and a duration of zero or less jumps straight to the target and
 * disables the tween.
 */
using UnityEngine;

/// <summary>
/// Tween the material's vertex lit color.
/// </summary>

public class TweenVertexLitEmissive : UITweener
{
	[HideInInspector]
	public Material material;	// Material to tween
	public Color emissiveColorStart;
	public Color emissiveColorEnd;

	void Awake ()
	{
		material = GetComponent<UITexture>().material;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		// Color.Lerp clamps factor to 0–1, so the written color never passes either endpoint.
		material.SetColor("_Emission", Color.Lerp(emissiveColorStart, emissiveColorEnd, factor));
	}
	
	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	
	static public TweenVertexLitEmissive Begin (GameObject go, float duration, Color emis)
	{
		TweenVertexLitEmissive comp = UITweener.Begin<TweenVertexLitEmissive>(go, duration);
		comp.emissiveColorStart = comp.material.GetColor("_Emission");
		comp.emissiveColorEnd = emis;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
