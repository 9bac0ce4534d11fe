/*
 * Button that, after the normal click handling, plays its chosen standard sound through the sound
 * manager unless it is not interactable, the sound is None or no manager exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TorbeDor;

public class ButtonSound : Button
{
    public EStandartSounds OnClickSound;

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

        if ( interactable && OnClickSound != EStandartSounds.None )
        {
            ATManager sound = Singleton<ATManager>.Instance;
            if (sound)
            {
                sound.PlaySound(OnClickSound);
            }
        }
    }
}
