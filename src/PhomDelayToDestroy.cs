/*
 * A method type that takes one game object and returns nothing.
 */
using UnityEngine;

public delegate void PhomDelayToDestroy(GameObject obj);
