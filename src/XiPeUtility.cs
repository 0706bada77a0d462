/*
 * An empty MonoBehaviour: its Start and Update hooks do nothing.
 */
using UnityEngine;

public class XiPeUtility : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
