/*
 * Data asset pairing a character prefab with its name string.
 */
using UnityEngine;

public class CharacterData : ScriptableObject
{
	public GameObject characterPrefab;
	public string characterName;
}
