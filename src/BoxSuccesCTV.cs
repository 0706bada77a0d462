/*
 * Popup that shows a username and destroys its own GameObject when closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxSuccesCTV : MonoBehaviour {

	public Text txtUsername;


	public void  SetUserName(string username) {
		txtUsername.text = username;
	}
	
	public	void OnClickClose () {
		Destroy(gameObject);
	}
}
