/*
 * Has the same shape as PhomDelayToDestroy: one game object in, nothing returned.
 */
using UnityEngine;

public delegate void PhomDelayToHide(GameObject obj);
