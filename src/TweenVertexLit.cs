/*
 * Animates a vertex-lit material's main, specular and emissive colors and its shininess as the
 * tweener's factor goes from 0 to 1. Begin takes the material's current values as the start, so
 * the tween runs from what is shown now to the given targets. A duration of zero or less applies
 * the targets at once and disables the component.
 */
using UnityEngine;

/// <summary>
/// Tween the material's vertex lit color.
/// </summary>

public class TweenVertexLit : UITweener
{
	[HideInInspector]
	public Material material;	// Material to tween
	
	public Color mainColorStart;
	public Color specColorStart;
	public Color emissiveColorStart;
	public float shininessStart;
	
	public Color mainColorEnd;
	public Color specColorEnd;
	public Color emissiveColorEnd;
	public float shininessEnd;

	void Awake ()
	{
		// The material comes from a UITexture on the same GameObject; without one, this line
		// throws.
		material = GetComponent<UITexture>().material;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		material.SetColor("_Color", Color.Lerp(mainColorStart, mainColorEnd, factor));
		material.SetColor("_SpecColor", Color.Lerp(specColorStart, specColorEnd, factor));
		material.SetColor("_Emission", Color.Lerp(emissiveColorStart, emissiveColorEnd, factor));
		// Shininess is clamped to 0.1–1 on every step. For example, with a start of 0.05 and an
		// end of 0.5, factor 0 writes 0.1 rather than 0.05.
		material.SetFloat("_Shininess", Mathf.Clamp(Mathf.Lerp(shininessStart, shininessEnd, factor), 0.1f, 1));
	}
	
	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	
	static public TweenVertexLit Begin (GameObject go, float duration, Color main, Color spec, Color emis, float shini)
	{
		TweenVertexLit comp = UITweener.Begin<TweenVertexLit>(go, duration);
		comp.mainColorStart = comp.material.GetColor("_Color");
		comp.specColorStart = comp.material.GetColor("_SpecColor");
		comp.emissiveColorStart = comp.material.GetColor("_Emission");
		comp.shininessStart = comp.material.GetFloat("_Shininess");
		
		comp.mainColorEnd = main;
		comp.specColorEnd = spec;
		comp.emissiveColorEnd = emis;
		comp.shininessEnd = shini;
		
		// Sampling at factor 1 writes the end values once, and disabling the component stops
		// further updates.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
