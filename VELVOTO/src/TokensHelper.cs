/*
 * Shows collectible tokens for the current level. Initialize hides all of them for Cougar and
 * otherwise shows only tokens whose progress flag isn't 1. SetVisibleCount shows the first count
 * tokens.
 */
using UnityEngine;
using TorbeDor;

public class TokensHelper : MonoBehaviour {
	[SerializeField] private GameObject[] _tokens;
	
	public void Initialize()
	{
		if (Singleton<GameplayManager>.Instance.GetCurrentCharacter() == Character.Cougar)
		{
			HideAll();
			return;
		}
		var collectibles = new int[3];
		var levelName = Singleton<GameplayManager>.Instance.GetLongCharacterLevelName();
		// If this returns false, the tokens keep their current state. Only three flags exist, so
		// _tokens must hold no more than three.
		if (PlayerProgress.GetFoundCollectiblesArray(collectibles, levelName))
		{
			var isFound = false;
			for (int i = 0; i < _tokens.Length; i++)
			{
				isFound = collectibles[i] == 1? true : false;
				_tokens[i].SetActive(!isFound);
			}
		}
	}

	public void SetVisibleCount(int count)
	{
		HideAll();
		for (int i = 0; i < count; i++)
		{
			_tokens[i].SetActive(true);
		}
	}

	public void HideAll()
	{
		foreach (var item in _tokens)
		{
			item.SetActive(false);
		}
	}
}
