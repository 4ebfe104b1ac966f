using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's named audio clips.
/// </summary>
public class AudioContainer : MonoBehaviour
{
	private static AudioContainer _instance;

	public List<AudioClip> audioClips = new List<AudioClip>();

	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// The clip of that name, or null.
	/// </summary>
	public static AudioClip getAudioClip(string name)
	{
		if (_instance == null)
			return null;
		return _instance.audioClips.Find(clip => clip.name == name);
	}
}
