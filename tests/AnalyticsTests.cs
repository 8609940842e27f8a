/*
 * Logs a "buy" event while Console.Out is captured, then checks the printed platform call and that
 * logEvent added open id, push-map step "1", version and timestamp keys to the caller's own
 * dictionary while keeping its "item" entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class AnalyticsTests : GameTest
{
	[Fact]
	public void AnEventCarriesTheTimeTheOpenIdThePushMapStepAndTheVersion()
	{
		var parameters = new Dictionary<string, string> { { "item", "t008" } };
		var log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		// Restoring Console.Out in finally stops a throwing logEvent from leaving later output
		// going into this writer.
		try { FlurryAgent.logEvent("buy", parameters); }
		finally { Console.SetOut(console); }

		Assert.Contains("currentActivity.LogEvent(buy, java.util.HashMap, False)", log.ToString());

		Assert.Equal("t008", parameters["item"]);
		Assert.Equal(ServiceFactory.SharedFactory.GetUserService().GetUserOpenID(), parameters[FlurryAgent.OPEN_ID]);
		Assert.Equal("1", parameters[FlurryAgent.PUSH_MAP_PROCESS_STEP]);
		Assert.Equal(new TrackedBundleVersion().current.version, parameters[FlurryAgent.VERSION]);
		Assert.True(parameters.ContainsKey(FlurryAgent.TIME_STAMP));
	}
}
