/*
 * A serializable UnityEvent with one string argument, so that it can be set up in the Inspector,
 * as WallpaperListItem does for its click action.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

[Serializable] public class UnityEventString : UnityEvent<string> { }
