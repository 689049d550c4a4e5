/*
 * Callback type that is handed the GameObject an animation event concerns.
 */
using UnityEngine;

public delegate void UIAnimationEvent(GameObject ani);
