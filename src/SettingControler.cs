/*
 * Drives the room-settings panel. ClictBtnSetting activates objStetting and scales it up from
 * zero. The three count buttons store the chosen player count and highlight themselves by swapping
 * sprites. ClickBtnOk sends money, password and count through SendMessageSFS.SendSetting and
 * closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingControler : MonoBehaviour {

	public GameObject objStetting;

	public InputField inputTextMoney;
	public InputField inputTextPass;
	public Button btnNum2;
	public Button btnNum3;
	public Button bntNum4;
	public Button btnCanel;
	public Button btnOk;

	public Sprite imgSellect;
	public Sprite imgNonSellect;

	/// <summary>
	/// Sent as MaxMember; stays 4 unless a count button is pressed.
	/// </summary>
	private int numPlayer = 4;

	//click ok
	public void ClickBtnOk() {
		// long.Parse throws if the converted text is not a valid long, and then nothing is sent
		// and the panel stays open.
		long money = long.Parse (Utility.ConvertStringToLong (inputTextMoney.text));
		string password = inputTextPass.text;
		SendMessageSFS.SendSetting (money, password,numPlayer);
		ClickBtnCancel ();
	}

	//click cacel
	public void ClickBtnCancel() {
		// Closing only animates the scale to zero over one second; objStetting stays active.
		iTween.ScaleTo (objStetting, new Vector3 (0, 0, 0), 1);
	}

	//click num 2
	public void ClickBtnNum2() {
		numPlayer = 2;
		btnNum2.image.sprite = imgSellect;
		btnNum3.image.sprite = imgNonSellect;
		bntNum4.image.sprite = imgNonSellect;
	}

	//lcik num 3
	public void ClickBtnNum3() {
		numPlayer = 3;
		btnNum3.image.sprite = imgSellect;
		btnNum2.image.sprite = imgNonSellect;
		bntNum4.image.sprite = imgNonSellect;
	}

	//click num 4
	public void ClickBtnNum4() {
		numPlayer = 4;
		bntNum4.image.sprite = imgSellect;
		btnNum2.image.sprite = imgNonSellect;
		btnNum3.image.sprite = imgNonSellect;
	}

	public void ClictBtnSetting() {
		objStetting.SetActive (true);
		objStetting.transform.transform.localScale = new Vector3 (0, 0, 0);
		iTween.ScaleTo (objStetting, new Vector3 (1, 1, 1), 1);
	}
}
