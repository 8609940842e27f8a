/*
 * Builds the in-memory list of system mails from the MailData table at construction and tracks
 * collected and read state per mail id in PlayerPrefs. The constructor drops mails that were
 * already collected or that are addressed to another open id. Collecting a mail pays its reward
 * through the reward service, records the id so later constructions skip it, and removes it from
 * the list. Read flags for notifications and for the home screen use two separate key prefixes.
 * Daily gift mails added at run time live only in the list.
 */
using System;
using System.Collections.Generic;
using PreviewLabs;

public class MailService : IMailService
{
	private static string SYSTEM_MAIL_IS_READ_KEY = "SYSTEM_MAIL_IS_READ_KEY";

	private static string NOTIFICATION_MAIL_IS_READ_KEY = "NOTIFICATION_MAIL_IS_READ_KEY";

	private static string MAIL_IS_GET_KEY = "MAIL_IS_GET_KEY";

	public static string WATER_DALIY_FREE_KEY = "WATER_DALIY_FREE_KEY";

	public static string DIAMOND_DALIY_FREE_KEY = "DIAMOND_DALIY_FREE_KEY";

	public static string COIN_DALIY_FREE_KEY = "COIN_DALIY_FREE_KEY";

	public IList<FriendMail> friendMailList = new List<FriendMail>();
	public IList<SystemMail> systemMailList = new List<SystemMail>();

	/// <summary>
	/// Counter for run-time gift mail ids: the first AddMailGift gets 990001 and the next 990002.
	/// It starts again at 1 for each new instance.
	/// </summary>
	private int autoAddMailIndex = 1;
	
	public MailService ()
	{
		string[] str = ServiceFactory.SharedFactory.GetDownLoadServer().Load("MailData").Split('\n');

		string openId = ServiceFactory.SharedFactory.GetUserService().GetUserOpenID();

		// Row 0 is skipped as a header, and the first blank row ends parsing, so any rows after it
		// are ignored.
		for(int i=1;i<str.Length;i++){
			ToolInGame cardData = new ToolInGame();
			if(str[i].Trim().Length == 0){
				break;
			}
			// Fields are split on both tabs and spaces, so no field can hold a space. Column order
			// is id, name, description, notification flag, text, gift type, gift count and an
			// optional target open id. Ids below 100000 are skipped.
			string[] tempArray = str[i].Split('\t',' ');
			tempArray = DeleteStringBlank.DeleteBlank(tempArray);

			if(int.Parse(tempArray[0]) < 100000){
				continue;
			}

			SystemMail systemMail = new SystemMail();
			systemMail.id = int.Parse(tempArray[0]);
			systemMail.name = tempArray[1];
			systemMail.description = tempArray[2];
			if(int.Parse(tempArray[3]) == 0){
				systemMail.isNotification = false;
			}else{
				systemMail.isNotification = true;
			}
			// The text 没有 maps to a null text. Otherwise each literal backslash-n pair becomes a
			// line break.
			if(tempArray[4] == "没有"){
				systemMail.text = null;
			}else{
				systemMail.text = tempArray[4].Replace("\\n","\n");
			}

			if(tempArray[5] != "null"){
				systemMail.giftType = tempArray[5];
			}else{
				systemMail.giftType = null;
			}

			systemMail.giftCount = int.Parse(tempArray[6]);

			// Rows without an eighth column are stored with target "0" and reach every user.
			if(tempArray.Length > 7){
				systemMail.targetOpenId = tempArray[7];
			}else{
				systemMail.targetOpenId = "0";
			}
			
			// A mail is listed only if it is not collected yet and is either untargeted or
			// addressed to this user's open id.
			if(GetMailIsGet(systemMail.id) == false){
				if(systemMail.targetOpenId != "0"){
					if(openId == systemMail.targetOpenId){
						systemMailList.Add(systemMail);
					}
				}else{
					systemMailList.Add(systemMail);
				}
			}
		}
	}

	private void SetMailIsGet(int id){
		string key = MAIL_IS_GET_KEY + id;
		PlayerPrefs.SetBool(key,true,true);
	}

	/// <summary>
	/// Stores false for a missing key before reading, so the key exists after the first query.
	/// </summary>
	private bool GetMailIsGet(int id){
		string key = MAIL_IS_GET_KEY + id;
		if(!PlayerPrefs.HasKey(key)){
			PlayerPrefs.SetBool(key,false,true);
		}
		return PlayerPrefs.GetBool(key);
	}

	public IList<FriendMail> GetFriendMails(){
		return friendMailList;
	}
	
	public IList<SystemMail> GetSystemMails(){
		return systemMailList;
	}

	public SystemMail GetSystemMail(int id){
		for(int i=0;i<systemMailList.Count;i++){
			if(systemMailList[i].id == id){
				return systemMailList[i];
			}
		}
		return null;
	}
	
	public FriendMail GetFriendMail(int id){
		for(int i=0;i<friendMailList.Count;i++){
			if(friendMailList[i].id == id){
				return friendMailList[i];
			}
		}
		return null;
	}

	public void ReceiveAllSystemMail(){
		IList<SystemMail> delSystemMailList = new List<SystemMail>();
		// Notification mails are not collected here. The targets are copied first because
		// ReceiveSystemMail removes from systemMailList, and removing while indexing that list
		// would skip the entry after each removal.
		for(int i=0;i<systemMailList.Count;i++){
			if(systemMailList[i].isNotification == false){
				delSystemMailList.Add(systemMailList[i]);
			}
		}

		for(int i = 0;i<delSystemMailList.Count;i++){
			ReceiveSystemMail(delSystemMailList[i]);
		}
	}

	public void ReceiveSystemMail(SystemMail systemMail){
		ServiceFactory.SharedFactory.GetRewardService().CollectReward (systemMail.giftType, systemMail.giftCount);
		// Marking the id as collected is what keeps this table mail out of the list on the next
		// construction.
		SetMailIsGet (systemMail.id);
		systemMailList.Remove(systemMail);
	}

	public void RemoveFriendMail(FriendMail friendMail){
		ServiceFactory.SharedFactory.GetRewardService().CollectReward (friendMail.giftType, friendMail.giftCount);
		SetMailIsGet (friendMail.id);
		friendMailList.Remove(friendMail);
	}

	public void RemoveAllFriendMail(){
		// Copies the list before collecting, for the same reason as ReceiveAllSystemMail.
		IList<FriendMail> delFriendMailList = new List<FriendMail>();
		for(int i=0;i<friendMailList.Count;i++){
			delFriendMailList.Add(friendMailList[i]);
		}
		
		for(int i = 0;i<delFriendMailList.Count;i++){
			RemoveFriendMail(delFriendMailList[i]);
		}
	}
	
	public void SetNotificationMailIsRead(int id){
		string key = NOTIFICATION_MAIL_IS_READ_KEY + id;
		PlayerPrefs.SetBool(key,true,true);
	}

	public bool GetNotificationMailIsRead(int id){

		// The id must be in the current list. Non-notification mails always report false here.
		SystemMail noticeMail = GetSystemMail (id);
		if(noticeMail.isNotification){
			string key = NOTIFICATION_MAIL_IS_READ_KEY + id;
			if(!PlayerPrefs.HasKey(key)){
				PlayerPrefs.SetBool(key,false,true);
			}
			return PlayerPrefs.GetBool(key);
		}else{
			return false;
		}
	}

	public void SetSystemMailIsRead(int id){
		string key = SYSTEM_MAIL_IS_READ_KEY + id;
		PlayerPrefs.SetBool(key,true,false);
	}

	public bool GetSystemMailIsRead(int id){
		string key = SYSTEM_MAIL_IS_READ_KEY + id;
		if(!PlayerPrefs.HasKey(key)){
			return false;
		}
		return PlayerPrefs.GetBool(key);
	}

	public int GetSystemMailNotReadCount(){
		int count = 0;
		// Counts every non-notification mail plus each notification mail whose notification read
		// flag is not set.
		for(int i=0;i<systemMailList.Count;i++){
			if(GetNotificationMailIsRead(systemMailList[i].id)){
				continue;
			}
			count++;
		}
		return count;
	}

	public int GetHomeControlerSystemNotificationIsPushComplete(){
		int count = 0;
		for(int i=0;i<systemMailList.Count;i++){
			// Uses the SYSTEM_MAIL_IS_READ_KEY flag, not the notification read flag, so this count
			// and GetSystemMailNotReadCount can disagree on the same notification.
			if(GetSystemMailIsRead(systemMailList[i].id) == false && systemMailList[i].isNotification){
				count++;
			}
		}
		return count;
	}

	public void AddMailGift(string name,string giftType,int giftCount){
		SystemMail mail = new SystemMail ();
		// The mail is only added to the list and never saved, so it lasts only as long as this
		// instance.
		mail.id = 990000+autoAddMailIndex;
		autoAddMailIndex ++;
		mail.name = "每日登陆送"+name;
		mail.description = name + "x" + giftCount.ToString();
		mail.isNotification = false;
		mail.text = null;
		mail.giftType = giftType;
		mail.giftCount = giftCount;
		mail.targetOpenId = "0";
		systemMailList.Add (mail);
	}
}
