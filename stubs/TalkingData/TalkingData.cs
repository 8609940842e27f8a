// Stand-in for the TalkingData analytics SDK (not here): writes each event to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataGA
{
	public static void OnStart(string appId, string channelId)
	{
		Debug.Log("TalkingData: start " + appId + " " + channelId);
	}

	public static void OnEnd()
	{
		Debug.Log("TalkingData: end");
	}

	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
		Debug.Log("TalkingData: event " + actionId + " " + string.Join(", ", parameters));
	}

	public static string GetDeviceId()
	{
		// GetDeviceId gives the machine name here, where the SDK gives the device's own ID.
		return Environment.MachineName;
	}
}

public static class TDGAAccount
{
	public static void SetAccount(string accountId)
	{
		Debug.Log("TalkingData: account " + accountId);
	}
}

public static class TDGAMission
{
	public static void OnBegin(string missionId)
	{
		Debug.Log("TalkingData: mission begin " + missionId);
	}

	public static void OnCompleted(string missionId)
	{
		Debug.Log("TalkingData: mission completed " + missionId);
	}
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		Debug.Log("TalkingData: charge request " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
	}

	public static void OnChargeSuccess(string orderId)
	{
		Debug.Log("TalkingData: charge success " + orderId);
	}
}
