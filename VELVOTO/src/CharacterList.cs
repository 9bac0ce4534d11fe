/*
 * Data asset holding an ordered list of CharacterData assets.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterList : ScriptableObject
{
	public List<CharacterData> characterList;
}
