using UnityEngine;
using TorbeDor;

public class TokensHelper : MonoBehaviour {
	[SerializeField] private GameObject[] _tokens;
	
	public void Initialize()
	{
		// Cougar shows no tokens at all.
		if (Singleton<GameplayManager>.Instance.GetCurrentCharacter() == Character.Cougar)
		{
			HideAll();
			return;
		}
		// One entry per token, with 1 meaning found; _tokens is read by the same index.
		var arr = new int[3];
		var lbl = Singleton<GameplayManager>.Instance.GetLongCharacterLevelName();
		if (PlayerProgress.GetFoundCollectiblesArray(arr, lbl))
		{
			var b = false;
			for (int i = 0; i < _tokens.Length; i++)
			{
				b = arr[i] == 1? true : false;
				// Found tokens are hidden and unfound ones shown; if loading fails, visibility is
				// left unchanged.
				_tokens[i].SetActive(!b);
			}
		}
	}

	public void SetVisibleCount(int count)
	{
		HideAll();
		// Shows the first count tokens; count must not exceed _tokens.Length.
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
