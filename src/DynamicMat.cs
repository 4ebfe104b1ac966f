/*
 * Serializable pairing of a renderer with a normal and an invisible material.
 */
using UnityEngine;

[System.Serializable]
public class DynamicMat 
{
	public Renderer renderer;
	public Material matNormal;
	public Material matInvisible;
}
