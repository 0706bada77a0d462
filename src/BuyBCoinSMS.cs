/*
 * Opens an sms: URL with the number and message body filled in.
 */
using UnityEngine;

public class BuyBCoinSMS {
	public BuyBCoinSMS(){}

	public static void SendSMS(string phoneNumber, string content)
	{
		Application.OpenURL(string.Format ("sms:{0}?body={1}", phoneNumber, content));
	}
}
