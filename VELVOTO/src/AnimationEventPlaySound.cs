/*
 * Public methods that take a sound ID and forward it to the ATManager singleton, either at this
 * object's current position or without a position, plus three fixed-ID victory shortcuts.
 */
using UnityEngine;
using TorbeDor;


public class AnimationEventPlaySound : MonoBehaviour
{
    public void PlayCustomWorldspace(string itemID)
    {
        Singleton<ATManager>.Instance.PlayCustomSoundWorldspace(itemID, transform.position);
    }

    public void PlayCustom(string itemID)
    {
        Singleton<ATManager>.Instance.PlayCustomSound(itemID);
    }

    public void PlayVictory()
    {
        PlayCustom("Gameplay_Victory");
    }

    public void PlayVictoryUI()
    {
        PlayCustom("Gameplay_victory_hud_only");
    }

    public void PlayVictoryStar()
    {
        PlayCustom("Gameplay_victory_hud_star_only");
    }
}
