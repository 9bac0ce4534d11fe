/*
 * Shows the boss token only when the stored unlock value for "BOSS." plus the character name is 2
 * for Cougar, or 1 for any other character.
 */
using UnityEngine;

public class BossTokenController : MonoBehaviour
{
    [SerializeField]
    private GameObject _bossToken;

    [SerializeField]
    private Character _charType;

    public void Start()
    {
        bool unlocked = false;

        string key = "BOSS." + _charType.ToString();
        if (_charType == Character.Cougar)
        {
            unlocked = (LockedContentManager.IsUnlocked(key) == 2);
        }
        else
        {
            unlocked = (LockedContentManager.IsUnlocked(key) == 1);
        }

        _bossToken.SetActive(unlocked);
    }
}
