/*
 * Fades per-character light parameters on one shared renderer in or out over time, through a
 * MaterialPropertyBlock so the material asset itself is not edited. Each entry point pairs a
 * character with its shader float. StartLightingRoutineFor then checks the character's unlock
 * state, and a coroutine ramps that float between 0 and 1.5 frame by frame. The all-characters
 * methods start up to six such coroutines in the same frame, and they run side by side against the
 * same renderer. Timing uses real time, so fades keep running when Time.timeScale changes.
 */
using UnityEngine;
using System.Collections;

public class CharacterLightController : MonoBehaviour
{
    /// <summary>
    /// Renderer whose property block carries every character's light parameter; all routines read
    /// and write this one renderer.
    /// </summary>
    [SerializeField]
    Renderer _materialControlVolume;

    /// <summary>
    /// Starts a fade-in for each of the six characters at once; locked characters are skipped
    /// inside StartLightingRoutineFor, so fewer routines may run.
    /// </summary>
    public void LightUpAllCharacters(float duration)
    {
        LightUpWinterSoldier_internal(duration, true);
        LightUpScarletWitch_internal(duration, true);
        LightUpFalcon_intenal(duration, true);
        LightUpBlackPanther_internal(duration, true);
        LightUpBlackWidow_internal(duration, true);
        LightUpWarMachine_internal(duration, true);
    }

    /// <summary>
    /// Same six characters and parameters as LightUpAllCharacters, but each routine ramps its
    /// parameter down toward 0.
    /// </summary>
    public void LightDownAllCharacters(float duration)
    {
        LightUpWinterSoldier_internal(duration, false);
        LightUpScarletWitch_internal(duration, false);
        LightUpFalcon_intenal(duration, false);
        LightUpBlackPanther_internal(duration, false);
        LightUpBlackWidow_internal(duration, false);
        LightUpWarMachine_internal(duration, false);
    }

    /// <summary>
    /// Public single-character methods only fade in; each character-to-parameter pairing is written
    /// out again in the matching internal method below, and the two must stay identical.
    /// </summary>
    public void LightUpWinterSoldier(float duration)
    {
        StartLightingRoutineFor(ECharacterBios.WinterSoldier, "_Iso1Env1", duration, true);
    }

    public void LightUpScarletWitch(float duration)
    {
        StartLightingRoutineFor(ECharacterBios.ScarletWitch, "_Iso2Env1", duration, true);
    }

    public void LightUpFalcon(float duration)
    {
        StartLightingRoutineFor(ECharacterBios.Falcon, "_Iso3Env1", duration, true);
    }

    public void LightUpBlackPanther(float duration)
    {
        StartLightingRoutineFor(ECharacterBios.BlackPanther, "_Iso2Env2", duration, true);

    }

    public void LightUpBlackWidow(float duration)
    {
        StartLightingRoutineFor(ECharacterBios.BlackWidow, "_Iso1Env2", duration, true);
    }

    public void LightUpWarMachine(float duration)
    {
        StartLightingRoutineFor(ECharacterBios.WarMachine, "_Iso3Env2", duration, true);
    }

    /// <summary>
    /// Internal variants take the fade direction so the all-characters methods share one path for
    /// both directions.
    /// </summary>
    void LightUpWinterSoldier_internal(float duration, bool bLightIn)
    {
        StartLightingRoutineFor(ECharacterBios.WinterSoldier, "_Iso1Env1", duration, bLightIn);
    }

    void LightUpScarletWitch_internal(float duration, bool bLightIn)
    {
        StartLightingRoutineFor(ECharacterBios.ScarletWitch, "_Iso2Env1", duration, bLightIn);
    }

    void LightUpFalcon_intenal(float duration, bool bLightIn)
    {
        StartLightingRoutineFor(ECharacterBios.Falcon, "_Iso3Env1", duration, bLightIn);
    }

    void LightUpBlackPanther_internal(float duration, bool bLightIn)
    {
        StartLightingRoutineFor(ECharacterBios.BlackPanther, "_Iso2Env2", duration, bLightIn);

    }

    void LightUpBlackWidow_internal(float duration, bool bLightIn)
    {
        StartLightingRoutineFor(ECharacterBios.BlackWidow, "_Iso1Env2", duration, bLightIn);
    }

    void LightUpWarMachine_internal(float duration, bool bLightIn)
    {
        StartLightingRoutineFor(ECharacterBios.WarMachine, "_Iso3Env2", duration, bLightIn);
    }

    /// <summary>
    /// Builds the unlock key from "BIO." and the enum member's name, and starts a fade only when
    /// LockedContentManager returns exactly 1; any other value leaves the parameter unchanged. A
    /// routine already running on the same parameter is not stopped, so both write it each frame.
    /// </summary>
    void StartLightingRoutineFor(ECharacterBios bio, string paramName, float duration, bool bLightIn)
    {
        bool bUnlocked = (LockedContentManager.IsUnlocked("BIO." + bio.ToString()) == 1);

        if (bUnlocked)
        {
            if (bLightIn)
            {
                StartCoroutine(RunLightUpRoutine(paramName, duration));
            }
            else
            {
                StartCoroutine(RunLightDownRoutine(paramName, duration));
            }
        }
    }

    /// <summary>
    /// Ramps the parameter from 0 toward 1.5 across duration seconds of real time, writing once per
    /// frame; a duration of 0 or less writes nothing because the loop condition is already false.
    /// </summary>
    IEnumerator RunLightUpRoutine(string paramName, float duration = 1f)
    {
        MaterialPropertyBlock properties = new MaterialPropertyBlock();

        if (properties != null)
        {
            float lightValue = 0f;
            float progress = 0f;
            // Fixed end time in real seconds; progress is measured against it instead of summing
            // frame times.
            float targetTime = Time.realtimeSinceStartup + duration;

            while (Time.realtimeSinceStartup < targetTime)
            {
                // Reads the renderer's current block each frame so values written by other running
                // routines survive; only paramName is overwritten.
                _materialControlVolume.GetPropertyBlock(properties);

                // Fraction of duration elapsed, clamped to 0..1. With duration 2 and 0.5 s left,
                // progress is 1 - 0.5/2 = 0.75.
                progress = Mathf.Clamp01(1 - (targetTime - Time.realtimeSinceStartup) / duration);

                // Maps the 0..1 progress onto the 0..1.5 light range passed to
                // DalvarenMath.MapRange.
                lightValue = DalvarenMath.MapRange(progress, 0f, 1f, 0f, 1.5f);

                properties.SetFloat(paramName, lightValue);

                // Writing the block back is what makes the new value reach the renderer.
                _materialControlVolume.SetPropertyBlock(properties);

                yield return null;
            }
        }

        yield break;
    }

    /// <summary>
    /// Mirror of RunLightUpRoutine with the output range reversed, so the start value comes from
    /// the ramp at 1.5, not from what the renderer held before.
    /// </summary>
    IEnumerator RunLightDownRoutine(string paramName, float duration = 1f)
    {
        MaterialPropertyBlock properties = new MaterialPropertyBlock();

        if (properties != null)
        {
            float lightValue = 0f;
            float progress = 0f;
            float targetTime = Time.realtimeSinceStartup + duration;

            while (Time.realtimeSinceStartup < targetTime)
            {
                _materialControlVolume.GetPropertyBlock(properties);

                progress = Mathf.Clamp01(1 - (targetTime - Time.realtimeSinceStartup) / duration);

                // Same progress as the fade-in, mapped onto 1.5..0 instead.
                lightValue = DalvarenMath.MapRange(progress, 0f, 1f, 1.5f, 0f);

                properties.SetFloat(paramName, lightValue);

                _materialControlVolume.SetPropertyBlock(properties);

                yield return null;
            }
        }

        yield break;
    }
}
