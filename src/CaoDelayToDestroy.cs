/*
 * Delegate type for a method taking one GameObject, returning nothing.
 */
using UnityEngine;

public delegate void CaoDelayToDestroy(GameObject obj);
