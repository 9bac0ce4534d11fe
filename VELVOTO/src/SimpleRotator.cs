/*
 * Spins its object about the local z axis by speed degrees per second of scaled frame time, so it
 * stops while the time scale is 0 and turns the other way for a negative speed.
 */
using UnityEngine;

[AddComponentMenu("SuperAnimators/SimpleRotator")]
public class SimpleRotator : MonoBehaviour
{
  public bool startFromEnable = false;
  float start = 0.0f;
  public bool randomOffset = false;
  public float speed = 50f;

  //---------

  void Awake()
  {
    if (randomOffset)
    {
      start = Random.Range(0, 360f / speed);
    }
  }

  void OnEnable()
  {
    if (startFromEnable)
    {
      start = Time.timeSinceLevelLoad;
    }
  }

  void Update()
  {
    transform.Rotate(0f, 0f, speed * Time.deltaTime);
  }
}
