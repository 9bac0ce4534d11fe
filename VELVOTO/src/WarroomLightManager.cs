/*
 * Drives the war-room lighting Animator with the triggers "Idle", "VideoIn" and "VideoOut". Around
 * video playback it dims or brightens all characters over 0.5. Each setup first resets both video
 * triggers so that a stale one cannot fire after the new trigger.
 */
using UnityEngine;

public class WarroomLightManager : MonoBehaviour
{
    [SerializeField] private Animator _animator;
    [SerializeField] private CharacterLightController _charLightController;


    public void SetLightingToIdleState()
    {
        ResetTriggers();
        _animator.SetTrigger("Idle");
    }

    public void Idle2VideoPlaybackSetup()
    {
        ResetTriggers();
        _animator.SetTrigger("VideoIn");
        _charLightController.LightDownAllCharacters(0.5f);
    }

    public void VideoPlayback2IdleSetup()
    {
        ResetTriggers();
        _animator.SetTrigger("VideoOut");
        _charLightController.LightUpAllCharacters(0.5f);
    }

    private void ResetTriggers()
    {
        _animator.ResetTrigger("VideoIn");
        _animator.ResetTrigger("VideoOut");
    }

}
