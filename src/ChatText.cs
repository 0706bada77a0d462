/*
 * Shows a chat bubble sized to its text, then destroys its own GameObject three seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChatText : MonoBehaviour {

	public Image imgBackGroud;
	public Text txtChat;
	public float sizeWidth;
	public float sizeCharWidth;
	public float sizeCharHeight;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Chat(string strChat){
		int n = strChat.Length;
		// Text wider than sizeWidth is held at that width and grows in height. For example, 50
		// characters of width 10 in a 200-wide bubble give 500 / 200 + 1 = 3.5 line heights.
		if (n * sizeCharWidth > sizeWidth) {
				imgBackGroud.rectTransform.sizeDelta = new Vector2 (sizeWidth, sizeCharHeight * (((n) * (sizeCharWidth)) / (sizeWidth) + 1));
		} else {
			int width = (int)(sizeCharWidth * n);
			imgBackGroud.rectTransform.sizeDelta = new Vector2 (width , sizeCharHeight);
		}
			
		txtChat.text = strChat;
		StartCoroutine (CloseChat ());
	}

	IEnumerator CloseChat(){
		yield return new WaitForSeconds (3f);
		Destroy (gameObject);
	}
}
