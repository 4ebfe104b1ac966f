/*
 * Keeps the legacy Animation component playing one clip after another. Start picks a first clip;
 * Update picks the next whenever playback stops or the clip reaches its length, choosing in order,
 * at random, or at random without repeating.
 */
using UnityEngine;
using System;

public class PlayRepeatedAnimations : MonoBehaviour
{	
	// Internal
	private int index;
	
	// Configuration
	public PlayRepeatedAnimationsMode mode = PlayRepeatedAnimationsMode.RANDOM_ALWAYS_DIFFERENT_FROM_LAST;
	
	// Initialization
	void Awake()
	{	
	}
		
	void Start ()
	{
		PlayAnimation (true);
	}
		
	void Update ()
	{	
		if(!animation.isPlaying || animation[animation.clip.name].time >= animation.clip.length)
		{
			PlayAnimation(false);
		}
	}

	#region private

	private void PlayAnimation(bool start)
	{	
		switch(mode)
		{	
			case PlayRepeatedAnimationsMode.IN_ORDER:
				if(start)
				{
					index = 0;
				}
				else
				{
					index = (index + 1) % animation.GetClipCount();
				}
				break;

			case PlayRepeatedAnimationsMode.RANDOM:
				index = UnityEngine.Random.Range(0, animation.GetClipCount());
				break;

			case PlayRepeatedAnimationsMode.RANDOM_ALWAYS_DIFFERENT_FROM_LAST:
				if(start)
				{
					index = UnityEngine.Random.Range(0, animation.GetClipCount());
				}
				else if(animation.GetClipCount() > 1)
				{
					// Draws from one fewer value than the clip count and shifts results at or
					// above the last index up by one, so the last clip is skipped. For example,
					// with 4 clips and index 2: 0→0, 1→1, 2→3.
					int random = UnityEngine.Random.Range(0, animation.GetClipCount() - 1);
					index = (random >= index? random + 1 : random);
				}
				else
				{
					index = 0;
				}
				break;
		}
		
		int counter = 0;
		foreach(AnimationState animationState in animation)
		{
			if(counter == index)
			{
				animation.clip = animationState.clip;
				animation.Play(animationState.name);
				break;
			}
			counter ++;
		}
	}
	#endregion
}
