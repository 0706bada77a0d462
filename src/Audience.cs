/*
 * Shows a waiting notice while a table is in play, with dots on it that animate until isStart is
 * set false.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Sfs2X.Entities.Data;
using TienLen;

public class Audience : MonoBehaviour {

 
	public Text txtNotify;
	public bool isStart;
	int count;
 
	public void StartAudience()
	{
 		gameObject.SetActive (true);
		StartCoroutine(StareNotify());

	}
	IEnumerator StareNotify()
	{
		isStart=true;
		count=0;
		while(isStart)
		{
			// count runs from 0 to 4. At 4 no text is set, so the three-dot text stays for a full
			// second. When isStart turns false, the loop ends and the object hides.
			count%=5;
			if(count==0)
			{
				txtNotify.text ="Bàn đang chơi vui lòng đợi!";
			}
			if(count==1)
			{
				txtNotify.text ="Bàn đang chơi vui lòng đợi!.";
			}
			if(count==2)
			{
				txtNotify.text ="Bàn đang chơi vui lòng đợi!..";
			}
			if(count==3)
			{
				txtNotify.text ="Bàn đang chơi vui lòng đợi!...";
			}
			count++;

			yield return new WaitForSeconds(0.5f);
		}
		gameObject.SetActive (false);

	}
}
