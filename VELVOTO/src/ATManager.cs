/// <summary>
/// Audio technical manager. Handles all audio playback.
/// </summary>
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class ATManager : TorbeDor.Singleton<ATManager>
{
	#region PROPERTIES

	/// <summary>
	/// Set once the matching preference has been loaded from PlayerPrefs, so each getter reads
	/// storage at most once; the setters set it too, so a later get returns the assigned value
	/// instead of reloading.
	/// </summary>
	static bool _isSFXRead;
	static bool _isMusicRead;

	/// <summary>
	/// Starts true, and a missing PlayerPrefs key also reads as enabled because the lookup defaults
	/// to 1.
	/// </summary>
	static bool _isSFXEnabled = true;
	public static bool IsSFXEnabled
	{
		get
		{
			if (!_isSFXRead)
			{
				_isSFXRead = true;
				// Any stored value other than 0 counts as enabled.
				_isSFXEnabled = PlayerPrefs.GetInt("Audio_SFX_Enabled", 1) != 0;
			}

			return _isSFXEnabled;
		}
		set
		{
			_isSFXEnabled = value;
			_isSFXRead = true;
			// The choice is written and saved at once, so it survives a restart without another
			// save call.
			PlayerPrefs.SetInt("Audio_SFX_Enabled", _isSFXEnabled ? 1 : 0);
			PlayerPrefs.Save();

			// Only switching off acts on sounds already playing, stopping the whole SFX category;
			// switching on only lets later Play calls through.
			if (!_isSFXEnabled)
			{
				AudioController.StopCategory("SFX");
			}
		}
	}

	static bool _isMusicEnabled = true;
	public static bool IsMusicEnabled
	{
		get
		{
			if (!_isMusicRead)
			{
				_isMusicRead = true;
				_isMusicEnabled = PlayerPrefs.GetInt("Audio_Music_Enabled", 1) != 0;
			}

			return _isMusicEnabled;
		}
		set
		{
			_isMusicEnabled = value;
			_isMusicRead = true;
			PlayerPrefs.SetInt("Audio_Music_Enabled", _isMusicEnabled ? 1 : 0);
			PlayerPrefs.Save();
			// Music is muted or restored through the Music category volume of 0 or 1 rather than
			// by stopping it.
			AudioController.SetCategoryVolume("Music", _isMusicEnabled ? 1 : 0);
		}
	}
	#endregion

	#region Fields
	[SerializeField]
	protected AudioMixer _mixer;
	#endregion

	#region UNTIY_MONOBEHAVIOUR_METHODS
	protected virtual void Awake()
	{
		RegisterSingleton(this);
		// Reading IsMusicEnabled here loads the saved preference and applies it to the Music
		// category before any subclass starts music.
		AudioController.SetCategoryVolume("Music", IsMusicEnabled ? 1 : 0);
	}

	protected virtual void Start()
	{
		StartCoroutine(CheckForAudioListener());
	}

	/// <summary>
	/// Polls once per frame with FindObjectOfType until an AudioListener exists, then calls
	/// OnAudioSourceAvailable a single time and ends; if no listener ever appears it keeps polling.
	/// </summary>
	IEnumerator CheckForAudioListener()
	{
		while (true)
		{
			AudioListener al = FindObjectOfType<AudioListener>();
			if (al != null)
			{
				OnAudioSourceAvailable();
				yield break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Empty here; subclasses override it to start music or ambience once a listener exists.
	/// </summary>
	protected virtual void OnAudioSourceAvailable()
	{
		// virtual event to subclasses
	}
	#endregion

	#region PUBLIC_METHODS
	/// <summary>
	/// Plays the specified custom sound at given world position.
	/// </summary>
	/// <returns>The audio object created for the sound - null if the sound is disabled via options</returns>
	/// <param name="soundID">Sound ID.</param>
	/// <param name="worldPos">World position.</param>
	public AudioObject PlayCustomSoundWorldspace(string soundID, Vector3 worldPos)
	{
		// Returns null while SFX is disabled, so callers that use the returned AudioObject must
		// check for null.
		if (!IsSFXEnabled)
			return null;

		return AudioController.Play(soundID, worldPos);
	}
	/// <summary>
	/// Plays the specified custom sound.
	/// </summary>
	/// <returns>The audio object created for the sound - null if the sound is disabled via options</returns>
	/// <param name="soundID">Sound ID.</param>
	public AudioObject PlayCustomSound(string soundID)
	{
		if (!IsSFXEnabled)
			return null;

		return AudioController.Play(soundID);
	}

	public void UpdateTimeScale()
	{
		// Pitch is 1 - 0.75 · (1 - timeScale): a scale of 1 gives 1, 0.5 gives 0.625, 0 gives 0.25
		// and 2 gives 1.75. Needs _mixer assigned with a parameter named Pitch, and only takes
		// effect when this is called after the time scale changes.
		float cv = 1 - Time.timeScale;
		_mixer.SetFloat("Pitch", 1 - cv * 0.75f);
	}

	/// <summary>
	/// Translates a standard sound to its AudioController ID; a value with no case here, such as
	/// None, is logged and yields an empty string.
	/// </summary>
	private string GetStringForEnum(EStandartSounds en)
	{
		switch (en)
		{
			case EStandartSounds.ButtonBack:
				return "UI_ButtonBack";
			case EStandartSounds.ButtonOk:
				return "UI_ButtonOk";
			case EStandartSounds.ButtonSettings:
				return "UI_ButtonSettings";
			case EStandartSounds.ButtonPlay:
				return "UI_ButttonPlay";
			case EStandartSounds.LoadingMap:
				return "UI_LoadingMap";
			case EStandartSounds.Map:
				return "UI_Map";
			case EStandartSounds.Explosion:
				return "Gameplay_explosion_only";
			case EStandartSounds.SlowMoStart:
				return "CA_BP_SloMo_start";
			case EStandartSounds.CollectToken:
				return "CollectToken";
			case EStandartSounds.PlayerStun:
				return "Gameplay_Player_Stunned";
			case EStandartSounds.AreaClear:
				return "Gameplay_clear_area";
			case EStandartSounds.AreaStart:
				return "Gameplay_action";
		}

		Debug.Log("No sound associated with enum value EStandartSounds." + en);
		return string.Empty;
	}

	/// <summary>
	/// None plays nothing and returns null; every other value goes through PlayCustomSound, so the
	/// SFX setting applies.
	/// </summary>
	public AudioObject PlaySound(EStandartSounds which)
	{
		if (which == EStandartSounds.None)
			return null;

		return PlayCustomSound(GetStringForEnum(which));
	}

	public void StopSound(EStandartSounds which)
	{
		if (which == EStandartSounds.None)
			return;

		// Stopping is not gated by the SFX setting.
		AudioController.Stop(GetStringForEnum(which));
	}

	public void PlayBeaconSound()
	{
		string sfxId;
		// The integer Random.Range excludes its upper bound, so this picks 0 or 1 with equal
		// chance and the default case is never reached.
		switch (Random.Range(0, 2))
		{
			case 0:
				sfxId = "Gameplay_Tele_var1";
				break;
			case 1:
				sfxId = "Gameplay_Tele_var2";
				break;
			default:
				return;
		}
		PlayCustomSound(sfxId);
	}

	public void PlayPunch(bool isRightHand)
	{
		// The overloads without a character ask GameplayManager for the current one, so its
		// instance must exist.
		PlayPunch(isRightHand, GameplayManager.Instance.GetCurrentCharacter());
	}
	/// <summary>
	/// Only HeroGuy's left hand and Cougar with either hand have a sound; every other combination
	/// returns without playing.
	/// </summary>
	public void PlayPunch(bool isRightHand, Character who)
	{
		string sfx = string.Empty;

		if (who == Character.HeroGuy)
		{
			if (!isRightHand)
				sfx = "CA_PunchLeft";
			else
				return; // sorry no punch right sound for CA
		}
		else if (who == Character.Cougar)
			sfx = "BP_Punch";
		else
			return; // no sound assigned;

		PlayCustomSound(sfx);
	}

	public void PlayPunchHit(bool isRightHand)
	{
		PlayPunchHit(isRightHand, GameplayManager.Instance.GetCurrentCharacter());
	}
	public void PlayPunchHit(bool isRightHand, Character who)
	{
		string sfx = string.Empty;

		// HeroGuy picks by hand, SpaceMan and Cougar use one sound for both; any other character
		// passes the empty ID on to PlayCustomSound.
		if (who == Character.HeroGuy)
		{
			sfx = isRightHand ? "CA_punch_hit_right" : "CA_punch_hit_left";
		}
		else if (who == Character.SpaceMan)
		{
			sfx = "IM_Punch";
		}
		else if (who == Character.Cougar)
			sfx = "BP_punch_hit";

		PlayCustomSound(sfx);
	}
	public void PlayShoot(bool isRightHand)
	{
		PlayShoot(isRightHand, GameplayManager.Instance.GetCurrentCharacter());
	}
	public void PlayShoot(bool isRightHand, Character who)
	{
		string sfx = string.Empty;

		// Here SpaceMan picks by hand while HeroGuy and Cougar ignore it; any other character
		// passes the empty ID on.
		if (who == Character.HeroGuy)
			sfx = "CA_shoot";
		else if (who == Character.SpaceMan)
			sfx = isRightHand ? "IM_shoot_right" : "IM_shoot_left";
		else if (who == Character.Cougar)
			sfx = "BP_shoot";

		PlayCustomSound(sfx);
	}

	public void PlayHit(Vector3 worldPos)
	{
		PlayHit(worldPos, GameplayManager.Instance.GetCurrentCharacter());
	}
	public void PlayHit(Vector3 worldPos, Character who)
	{
		string sfx = string.Empty;

		if (who == Character.HeroGuy)
		{
			sfx = "CA_hit_range";
		}
		else if (who == Character.SpaceMan)
		{
			sfx = "IM_hit_range";
		}
		else if (who == Character.Cougar)
			sfx = "BP_hit_range";

		// Unlike the other character sounds, this one plays at the given world position.
		PlayCustomSoundWorldspace(sfx, worldPos);
	}
	public void PlayTargetSelection()
	{
		PlayCustomSound("Gameplay_superpowertarget");
	}
	public void PlayShieldCatch()
	{
		PlayCustomSound("CA_shield_catch");
	}
	public void PlayIMSuperpower()
	{
		PlayCustomSound("IM_superpower_main");
	}
	public void StopIMSuperpower()
	{
		// Stopping the main loop ignores the SFX setting, but the end sound is gated by it.
		AudioController.Stop("IM_superpower_main");
		PlayCustomSound("IM_superpower_end");
	}
	public void PlayCougarPower()
	{
		PlayCustomSound("BP_wave_superpower");
	}
	#endregion
}
