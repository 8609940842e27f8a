/*
 * Runs EventServiceAsync against a game server started on loopback ports for each test, waiting on
 * each callback through Call. The constructor gives the socket and HTTP endpoints separate ports
 * from FreePort and starts the server on them; Dispose stops it. The tests check that scores and
 * ranks come back as they were sent, that the event list and server time arrive, and that
 * callbacks get null when nothing listens.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

/// <summary>Events online (job 14): EventServiceAsync and JFSocket against the game server stand-in on this machine.</summary>
public class ServerTests : GameTest, IDisposable
{
	public ServerTests()
	{
		GaltaLorService.IP = "127.0.0.1";
		JFSocket.serverPort = FreePort();
		GaltaLorService.HTTP_IP = "http://127.0.0.1:" + FreePort() + "/";
		// The HTTP port is read back from HTTP_IP, so the server listens where GaltaLorService
		// sends its requests.
		GameServer.Start("127.0.0.1", JFSocket.serverPort, new Uri(GaltaLorService.HTTP_IP).Port);
	}

	public void Dispose()
	{
		GameServer.Stop();
	}

	/// <summary>
	/// The last port handed out by FreePort, shared by every caller.
	/// </summary>
	private static int lastPort;

	// A port nothing listens on, other than the one given just before (the socket and HTTP ports differ).
	internal static int FreePort()
	{
		int port;
		do
		{
			// Binding to port 0 lets the system pick a free port, which is read and released at
			// once; the loop retries while it equals the previous answer.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
		}
		while (port == lastPort);
		return lastPort = port;
	}

	// Runs one EventServiceAsync call and waits for its callback (it comes on the socket's thread).
	internal static T Call<T>(Action<Action<T>> start)
	{
		TaskCompletionSource<T> result = new TaskCompletionSource<T>();
		// TrySetResult keeps only the first callback and ignores any later ones.
		start(r => result.TrySetResult(r));
		// Waits up to 20 seconds, then fails with "no callback".
		Assert.True(result.Task.Wait(20000), "no callback");
		return result.Task.Result;
	}

	[Fact]
	public void JoinUploadAndRankComeBackFromWhatWasSent()
	{
		JoinEventResult joined = Call<JoinEventResult>(cb => new EventServiceAsync().joinEvent("player-a", 100000, "A", "a.png", r => cb(r)));
		Assert.Equal(0, joined.groupId);

		UpdateScoreParam score = new UpdateScoreParam();
		score.openId = "player-a";
		score.eventId = 100000;
		score.score = 500;
		score.scoreMultiple = 1.5f;
		Assert.Equal(100000, Call<UpdateScoreResult>(cb => new EventServiceAsync().updateScore(score, r => cb(r))).eventId);
		Assert.Equal(100000, Call<GetUserRankResult>(cb => new EventServiceAsync().getUserRank("player-a", 100000, r => cb(r))).eventId);

		GetEventTopNResult top = Call<GetEventTopNResult>(cb => new EventServiceAsync().getEventTopN("player-a", 100000, 10, r => cb(r)));
		// The top-N list holds only this player, with the score 500 as it was sent; the 1.5 score
		// multiple is not applied to it.
		Assert.Equal(("player-a", 500), (top.rankList.Single().user.openId, top.rankList.Single().score));
		NearByRank near = Call<NearByRank>(cb => new EventServiceAsync().getRank("player-a", 100000, r => cb(r)));
		Assert.Equal("A", near.userSelf.user.userName);
	}

	[Fact]
	public void EventListArrivesWithItsPrizesAndDates()
	{
		GetActiveEventInfoListResult list = Call<GetActiveEventInfoListResult>(cb => new EventServiceAsync().getActiveEventInfoList(r => cb(r)));
		Assert.Equal(new[] { 100000, 100001, 100002 }, list.eventList.Select(e => e.eventId));
		EventInfo daily = list.eventList[0];
		Assert.Equal(new DateTime(2099, 12, 31, 23, 59, 59), daily.endDate);
		Assert.Equal(2.3f, daily.characterScoreMutiple0);
		Assert.Equal(3, daily.eventFinalRankPrize[0].rankPrize.Count);
		Assert.Equal("t009", daily.eventLandMarkPrize[1].markPrize[1].type);

		EventInfo one = Call<EventInfo>(cb => new EventServiceAsync().getAllEventInfo(100001, r => cb(r)));
		Assert.Equal(1, one.limitType);

		GetServerTimeResult time = Call<GetServerTimeResult>(cb => new EventServiceAsync().getServerTime(r => cb(r)));
		// The server time must be within a minute of the local clock.
		Assert.True(Math.Abs((time.nowTime - DateTime.Now).TotalMinutes) < 1);
	}

	[Fact]
	public void UnreachableServerGivesTheCallbacksNull()
	{
		// Moves the socket to a fresh port that nothing listens on, so each call fails to connect
		// and its callback gets null.
		JFSocket.serverPort = FreePort();
		Assert.Null(Call<JoinEventResult>(cb => new EventServiceAsync().joinEvent("player-a", 100000, "A", "a.png", r => cb(r))));
		Assert.Null(Call<GetActiveEventInfoListResult>(cb => new EventServiceAsync().getActiveEventInfoList(r => cb(r))));
	}
}
