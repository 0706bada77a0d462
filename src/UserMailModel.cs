/// <summary>
/// Holds one mail message's id, title, content, read flag and date, all kept as strings that start
/// empty. Any parsing of the read flag or the date is left to the callers.
/// </summary>
public class UserMailModel
{
	string mailId = string.Empty;
	string mailTitle = string.Empty;
	string mailContent = string.Empty;
	string mailIsRead = string.Empty;
	string mailDate = string.Empty;

	public UserMailModel ()
	{
	}

	public string MailId {
		get {
			return mailId;
		}
		set {
			mailId = value;
		}
	}

	public string MailTitle {
		get {
			return mailTitle;
		}
		set {
			mailTitle = value;
		}
	}

	public string MailDate {
		get {
			return mailDate;
		}
		set {
			mailDate = value;
		}
	}

	public string MailContent {
		get {
			return mailContent;
		}
		set {
			mailContent = value;
		}
	}

	public string MailIsRead {
		get {
			return mailIsRead;
		}
		set {
			mailIsRead = value;
		}
	}
}
