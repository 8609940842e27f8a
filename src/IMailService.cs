/*
 * Declares mail operations split into friend mail and system mail, each listed, fetched by int id,
 * removed or received. Separate read flags are kept for system and notification mail.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public interface IMailService {
	
	//获取好友邮件列表
	IList<FriendMail> GetFriendMails();
	
	//获取系统邮件列表
	IList<SystemMail> GetSystemMails();
	//删除一条好友邮件
	void RemoveFriendMail(FriendMail friendMail);
	
	//删除全部好友邮件
	void RemoveAllFriendMail();
	
	//获取系统推送id的邮件，null表示没有
	SystemMail GetSystemMail(int id);
	FriendMail GetFriendMail (int id);
	//领取全部系统邮件
	void ReceiveAllSystemMail ();
		
	//领取一个系统邮件
	void ReceiveSystemMail(SystemMail systemMail);

	
	/// <summary>
	/// Notification mail and system mail each have their own setter and getter for the read flag,
	/// keyed by int id.
	/// </summary>
	void SetNotificationMailIsRead (int id);
	bool GetNotificationMailIsRead (int id);
	int GetSystemMailNotReadCount ();
	bool GetSystemMailIsRead (int id);
	void SetSystemMailIsRead (int id);
	int GetHomeControlerSystemNotificationIsPushComplete ();
	/// <summary>
	/// Takes a name, a gift type string and a count as three separate values rather than a mail
	/// object.
	/// </summary>
	void AddMailGift (string name, string giftType, int giftCount);
}
