/*
 * Animates a vertex-lit material's main and specular colors and its shininess, leaving emission
 * untouched. Begin reads the current material values as the start and stores the given targets as
 * the end. Each update interpolates by the tweener's factor, and a duration of zero or less
 * applies the targets immediately and disables the component.
 */
using UnityEngine;

/// <summary>
/// Tween the material's vertex lit color.
/// </summary>

public class TweenVertexLitColor : UITweener
{
	[HideInInspector]
	public Material material;	// Material to tween
	
	public Color mainColorStart;
	public Color specColorStart;
	public float shininessStart;
	
	public Color mainColorEnd;
	public Color specColorEnd;
	public float shininessEnd;

	void Awake ()
	{
		material = GetComponent<UITexture>().material;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		material.SetColor("_Color", Color.Lerp(mainColorStart, mainColorEnd, factor));
		material.SetColor("_SpecColor", Color.Lerp(specColorStart, specColorEnd, factor));
	
		// The interpolated shininess is kept within 0.1–1. For example, an end of 1.5 reached at
		// factor 1 is written as 1.
		material.SetFloat("_Shininess", Mathf.Clamp(Mathf.Lerp(shininessStart, shininessEnd, factor), 0.1f, 1));
	}
	
	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	
	static public TweenVertexLitColor Begin (GameObject go, float duration, Color main, Color spec, float shini)
	{
		TweenVertexLitColor comp = UITweener.Begin<TweenVertexLitColor>(go, duration);
		comp.mainColorStart = comp.material.GetColor("_Color");
		comp.specColorStart = comp.material.GetColor("_SpecColor");
		comp.shininessStart = comp.material.GetFloat("_Shininess");
		
		comp.mainColorEnd = main;
		comp.specColorEnd = spec;
		comp.shininessEnd = shini;
		
		// Writes the targets at factor 1 right away; because the component is then disabled,
		// nothing else is written.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
