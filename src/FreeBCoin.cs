using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

public class FreeBcoin : MonoBehaviour {

	public InputField inputField;
	public Text txtID;
	public GameObject boxFail ;
	public GameObject boxSuccess ;
	public Text txtMessage ;
	private string subject = "[QuaviNix]";
	private string txtInvite="Cài đặt ngay Game QuaviNix - Đánh bài Online với mã giới thiệu: '"+GameConfig.User.UserName+"' để nhận 1.000.000 BCoin từ QuaviNix nhé. Xem chi tiết tại: http://fanpage.example";
	void OnEnable()
	{
		txtID.text = GameConfig.User.UserName;
	}

	public void OnClickBackButton()
	{	
		Application.LoadLevel (Scenes.PASS_SCENE);
	}
		
	public void GetFreeBcoin()
	{	
		if(inputField.text == string.Empty)
		{
			txtMessage.text =  "Vui lòng nhập Mã Giới Thiệu!";
			boxFail.SetActive(true);
		}else{
			QuaviNixControlLibs.getInstance().PostGetBCoinFree(inputField.text,GameConfig.User.IdUser , GetFreeBCoinCallBack);
		}
	}

	private void GetFreeBCoinCallBack(bool success, JSON json)
	{
		if(success){
			if((bool) json ["success"]){
				Debug .Log ("success");
				GameObject obj  = Instantiate (boxSuccess, Vector3.zero, Quaternion.identity) as GameObject;
				obj.transform.parent = this.gameObject.transform;
				obj.transform.localScale =Vector3.one;
				obj.gameObject .GetComponent<BoxSuccesCTV>().txtUsername.text = inputField.text;
				SFSObject gift = new SFSObject ();		
				gift.PutUtfString ("IdUser", json.ToJSON("email") ["externalid"].ToString());
				gift.PutUtfString ("UserName", GameConfig.User.UserName);
				SmartFoxConnection.SendReadyMsg(gift, "QuaviNixCTVID");
			}else{
				#if UNITY_ANDROID || UNITY_STANDALONE_WIN
				string m = json["messages"].ToString();
				txtMessage.text = m;
				boxFail.SetActive(true);
				#endif
				
			}
		}else{
			txtMessage.text = "Mất kết nối server, \n vui lòng kiểm tra mạng.";
			boxFail.SetActive(true);
		}
	}
		

		
		
	public void OnClickCloseBoxFail()
	{
		txtMessage.text = string.Empty;
		boxFail.SetActive(false);
	}


	public void OnClickClosePopUp()
	{
		this.gameObject.SetActive(false);
	}


	public void OnClickInviteFriend(int type)
	{
		#if UNITY_ANDROID || UNITY_STANDALONE_WIN



		switch (type) {
			case 1:
			string packageName = "com.zing.zalo";
			string className = "com.zing.zalo.ui.SplashActivity";
			ShareAndroid ();
			break;
			case 2:
			string packageName2 ="com.facebook.katana";
			string className2 = "com.facebook.katana.ShareLinkActivity";
			ShareVia(packageName2,className2);
			break;
			case 3:
			string packageName3 ="com.viber.voip";
			string className3 = "com.viber.voip.WelcomeActivity";
			ShareVia(packageName3,className3);
			break;
			case 4:
			string massage = "Cai dat ngay Game QuaviNix - Danh bai Online voi Ma Gioi Thieu: '"+GameConfig.User.UserName+"' de nhan 1.000.000 BCoin tu QuaviNix nhe. Xem chi tiet tai: http://fanpage.example";
			string sms = string.Format ("sms:{0}?body={1}", string.Empty, massage);
			Application.OpenURL (sms);
			break;
			case 5:
			string packageName4 ="com.google.android.gm";
			string className4 = "com.google.android.gm.ComposeActivityGmail";
			ShareVia(packageName4,className4);
			break;
			case 6:
			string packageName5 ="com.google.android.apps.plus";
			string className5 = "com.google.android.apps.plus.phone.UrlGatewayActivity";
			ShareAndroid ();
			break;

		}




		#endif
	}
	#if UNITY_ANDROID || UNITY_STANDALONE_WIN
	public void ShareVia(string packageName,string className)
	{
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setClassName",packageName,className);
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), txtInvite);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);

	}

	public void ShareZalo(string packageName)
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setClassName", packageName);
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), txtInvite);
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
	}
	

	public void ShareAndroid()
	{	
				
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), txtInvite);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);

	}

	#endif

}
