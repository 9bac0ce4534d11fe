using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Explosion effect. It plays each time its object is enabled and raises OnExplosionComplete
/// after _duration seconds of scaled time.
/// </summary>
public class Explosion : MonoBehaviour
{
    public event Action OnExplosionComplete;

    [SerializeField]
    private float _duration = 2.0f;

    void OnEnable()
    {
        StartCoroutine(PlayRoutine());
    }

    private IEnumerator PlayRoutine()
    {
        yield return new WaitForSeconds(_duration);

        if (OnExplosionComplete != null)
        {
            OnExplosionComplete();
        }
    }
}
