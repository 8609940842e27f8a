/*
 * Checks that taking one system mail pays its tools and deletes it from memory and storage. It
 * also checks that taking all mails pays every coin gift but leaves the notification mails, whose
 * read state is tracked by two separate calls.
 */
using System.Linq;
using Xunit;

public class MailTests : GameTest
{
	[Fact]
	public void AMailIsReceivedOnceAndItsToolsTaken()
	{
		IMailService mail = ServiceFactory.SharedFactory.GetMailService();
		IToolService tools = ServiceFactory.SharedFactory.GetToolService();
		int relays = tools.GetToolCount(TOOL_TYPE.LIFE_RELAY);
		SystemMail gift = mail.GetSystemMails().First(m => m.giftType == "t003");

		mail.ReceiveSystemMail(gift);
		Assert.Equal(relays + gift.giftCount, tools.GetToolCount(TOOL_TYPE.LIFE_RELAY));
		Assert.Null(mail.GetSystemMail(gift.id));
		// A new MailService reloads from storage, so this proves the removal was saved.
		Assert.Null(new MailService().GetSystemMail(gift.id));
	}

	[Fact]
	public void ReceivingAllLeavesTheNoticesWhichAreReadApart()
	{
		IMailService mail = ServiceFactory.SharedFactory.GetMailService();
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		mail.AddMailGift("金币", "t008", 50);
		int coins = user.GetCoinCount();
		int giftCoins = mail.GetSystemMails().Where(m => m.giftType == "t008").Sum(m => m.giftCount);

		mail.ReceiveAllSystemMail();
		Assert.Equal(coins + giftCoins, user.GetCoinCount());
		SystemMail notice = Assert.Single(mail.GetSystemMails());
		Assert.True(notice.isNotification);
		// After collecting, one notification is left. The push flag and the unread count both
		// report it until it has been marked read in each of the two ways.
		Assert.Equal(1, mail.GetHomeControlerSystemNotificationIsPushComplete());
		Assert.Equal(1, mail.GetSystemMailNotReadCount());

		mail.SetSystemMailIsRead(notice.id);
		Assert.Equal(0, mail.GetHomeControlerSystemNotificationIsPushComplete());
		Assert.Equal(1, mail.GetSystemMailNotReadCount());
		mail.SetNotificationMailIsRead(notice.id);
		Assert.Equal(0, mail.GetSystemMailNotReadCount());
	}
}
