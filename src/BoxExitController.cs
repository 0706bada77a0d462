/*
 * Handles the exit dialog: Cancel shrinks it and moves it aside, and OK sends a leave-room message
 * and loads the home scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxExitController : MonoBehaviour {
	public Button btnCancel;
	public Button btnOk;
	public GameObject objBoxExit;
 
	public void ClickBtnCancel()
	{
		iTween.ScaleTo(objBoxExit, new Vector3(0f,0f,0f), 1f);
		objBoxExit.transform.position=new Vector3(8,8,8);
	}
	public void  ClickBtnOk()
	{
		SendMessageSFS.SendLeaveRoom();
 		Application.LoadLevel("HomeOptionScene");
		iTween.ScaleTo(objBoxExit, new Vector3(0,0,0), 1f);
	}
}
