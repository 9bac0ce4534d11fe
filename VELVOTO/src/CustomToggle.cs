/*
 * A Toggle that swaps an image's sprite between enabled and disabled artwork, fires a separate
 * UnityEvent for each direction and plays a matching standard sound whenever its value changes.
 * Hover tinting sets the same image's colour on pointer enter and restores the default colour on
 * exit. The value-change handling hangs off the listener registered in Awake, so changes to isOn
 * made before Awake run none of it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using TorbeDor;

public class CustomToggle : Toggle {

    public Image ImageChange;
    public Sprite EnabledSprite, DisabledSprite;
    public EStandartSounds SoundEnable, SoundDisable;
    public UnityEvent OnEnableEvent;
    public UnityEvent OnDisableEvent;
    public Color DefaultColor = Color.white;
    public Color OnHoverColor = Color.white;

    protected override void Awake()
    {
        base.Awake();
        // Subscribing here makes the sprite, events and sounds follow every change to isOn,
        // whether it comes from a click or from code.
        onValueChanged.AddListener(OnChangedValue);
    }

    private void OnChangedValue(bool newVal)
    {
        ImageChange.sprite = newVal ? EnabledSprite : DisabledSprite;
        // Outside play mode no sound manager is looked up, so only the sprite and events react; in
        // play mode a missing manager also silences the sound.
        ATManager sound = (Application.isPlaying) ? Singleton<ATManager>.Instance : null;

        if (newVal) // was enabled
        {
            // The UnityEvent runs before the sound check, so listeners fire even when the sound is
            // None.
            OnEnableEvent.Invoke();
            if ((SoundEnable != EStandartSounds.None) && (sound))
            {
                sound.PlaySound(SoundEnable);
            }
        }
        else // was disabled
        {
            OnDisableEvent.Invoke();
            if ((SoundDisable != EStandartSounds.None) && (sound))
            {
                sound.PlaySound(SoundDisable);
            }
        }
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        // mouse on the control
        ImageChange.color = OnHoverColor;
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        // mouse out of control
        ImageChange.color = DefaultColor;
    }
}
