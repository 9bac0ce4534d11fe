/*
 * Drives one character-selection button. Initialize sets the icons and the idle colour, and it may
 * lock the Cougar entry. BeginHover and EndHover swap the colour and start or stop a sound.
 * Interaction fills the button and applies the character through WarroomManager. Close drains the
 * fill over 0.3 seconds. IsFullyOpen is state shared by all of these: once set, it freezes
 * FillValue and the hover colour, so Close must clear it before the drain can write anything.
 */
using System.Collections;
using System.Collections.Generic;
using TorbeDor;
using UnityEngine;
using UnityEngine.UI;
using Warroom;

public class CharSelectionController : MonoBehaviour
{
    [HideInInspector] public Character character;

    [SerializeField] private ProgressatorHelper _progressHelper;
    [SerializeField] private Image _baseImage;
    [SerializeField] private Image _fillImage;
    [SerializeField] private Color _idleColor;
    [SerializeField] private Color _activeColor;
    [SerializeField] private GameObject _lockedImage;

    [HideInInspector] public bool IsFullyOpen;

    private float _fillValue;
    private int _defaultLayer = -1;

    public float FillValue
    {
        get { return _fillValue; }
        set
        {
            // While the button is selected, writes are ignored, so a fill of 1 cannot drop until
            // Close clears the flag.
            if (IsFullyOpen) { return; } // to prevent it over close
            _fillValue = value;
            _progressHelper.FillProgress = value;
        }
    }

    public void SetFilled()
    {
        FillValue = 1f;
        IsFullyOpen = true;

        _baseImage.color = _activeColor;
    }
    
    public void Initialize(Character charType, CharacterSelectionCustomizationScriptableObject customization)
    {
        // Records the starting layer before the locked branch below can move the object to layer
        // 0.
        _defaultLayer = gameObject.layer;

        character = charType;
        _baseImage.sprite = customization.BaseIcon;
        _fillImage.sprite = customization.FillIcon;

        // If SetFilled already ran, IsFullyOpen blocks this write and the fill stays at 1.
        FillValue = 0f;

        _baseImage.color = _idleColor;

        if (character == Character.Cougar)
        {
            // Only a result of exactly 1 counts as unlocked. While the entry is locked, the lock
            // image shows and the object moves to layer 0.
            bool secretUnlocked = (LockedContentManager.IsUnlocked("CharacterBP") == 1);
            
            _lockedImage.SetActive(!secretUnlocked);

            if (!secretUnlocked)
            {
                gameObject.layer = 0;
            }
        }
        
    }

    public void BeginHover()
    {
        if (IsFullyOpen) { return; } // prevent the over-closing ... second interaction will not happen!

        _baseImage.color = _activeColor;
        
        Singleton<ATManager>.Instance.PlaySound(EStandartSounds.LoadingMap);
    }

    public void EndHover()
    {
        if (IsFullyOpen) { return; } // prevent the over-closing ...second interaction will not happen!

        _baseImage.color = _idleColor;
        Singleton<ATManager>.Instance.StopSound(EStandartSounds.LoadingMap);
    }

    public void Interaction()
    {
        // SetFilled already sets IsFullyOpen, so the hover handlers stop reacting from here on.
        SetFilled();
        IsFullyOpen = true;
        
        WarroomManager.ApplySelectedCharacter(character, false);
        WarroomManager.EnableAllInteractableGroups();
        Singleton<ATManager>.Instance.PlaySound(EStandartSounds.Map);
    }

    public void Close()
    {
        //empty out the progress more frfully
        IsFullyOpen = false;
        
        _baseImage.color = _idleColor;
        
        // The drain is skipped when nothing is filled.
        if (_fillValue > 0f)
        {
            StartCoroutine(FillOut());
        }
    }

    #region Coroutine
    private IEnumerator FillOut()
    {
        var progress = 0f;
        var targTime = Time.time + 0.3f;
        while (Time.time < targTime)
        {
            // Counts down linearly from 1. For example, with 0.1 s left, progress is 0.1 / 0.3 ≈
            // 0.33.
            progress = Mathf.Clamp01((targTime - Time.time) / 0.3f);

            FillValue = progress;

            yield return null;
        }

        // Ends the drain at exactly zero, which the loop's last frame may not reach.
        FillValue = 0f;
    }
    #endregion 
}
