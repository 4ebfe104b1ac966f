/*
 * Orders character entries by how many times PlayerData reports each was used, so an ascending
 * sort runs from least to most used.
 */
using UnityEngine;
using System;
public class CharacterUsage : IComparable<CharacterUsage>
{
	public string playerCharacter;
	public int CompareTo(CharacterUsage characterUsage)
	{
		int numTime1 = PlayerData.GetNumCharacterUsed(playerCharacter);
		int numTime2 = PlayerData.GetNumCharacterUsed(characterUsage.playerCharacter);
		if (numTime1 > numTime2)
			return 1;
		else if (numTime1 < numTime2)
			return -1;
		else
			return 0;
		
	}
}
