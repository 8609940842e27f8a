// Stand-in for the game's own server (not here): the events socket (JFSocket), the HTTP tables and pictures, and the billing answers (unpaid).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class GameServer
{
	private class Player
	{
		public User user;
		public int groupId;
		public int? score;
	}

	private const int GroupSize = 50;
	private const int NearBy = 5;
	private static readonly string resources = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
	private static readonly byte[] blankPicture = BlankPicture();
	private static readonly Dictionary<int, Dictionary<string, Player>> players = new Dictionary<int, Dictionary<string, Player>>();
	private static List<EventInfo> events;
	private static TcpListener socket;
	private static HttpListener http;

	public static void Main(string[] args)
	{
		string address = args.Length > 0 ? args[0] : "127.0.0.1";
		if (!IPAddress.IsLoopback(IPAddress.Parse(address)))
		{
			Console.Error.WriteLine("only a loopback address: " + address);
			return;
		}
		int socketPort = args.Length > 1 ? int.Parse(args[1]) : JFSocket.serverPort;
		int httpPort = args.Length > 2 ? int.Parse(args[2]) : 80;
		Start(address, socketPort, httpPort);
		Console.WriteLine("game server: socket " + address + ":" + socketPort + ", http://" + address + ":" + httpPort + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	public static void Start(string address, int socketPort, int httpPort)
	{
		events = (List<EventInfo>)Serializer.BytesToObject(File.ReadAllBytes(System.IO.Path.Combine(AppContext.BaseDirectory, "EventInfoList.txt")), typeof(List<EventInfo>));
		players.Clear();
		socket = new TcpListener(IPAddress.Parse(address), socketPort);
		socket.Start();
		http = new HttpListener();
		http.Prefixes.Add("http://" + address + ":" + httpPort + "/");
		http.Start();
		TcpListener acceptingSocket = socket;
		HttpListener acceptingHttp = http;
		new Thread(() => AcceptSockets(acceptingSocket)) { IsBackground = true }.Start();
		new Thread(() => AcceptHttp(acceptingHttp)) { IsBackground = true }.Start();
	}

	public static void Stop()
	{
		socket.Stop();
		http.Close();
	}

	private static void AcceptSockets(TcpListener listener)
	{
		try
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				ThreadPool.QueueUserWorkItem(_ => ServeSocket(client));
			}
		}
		catch (SocketException) { }
		catch (ObjectDisposedException) { }
	}

	private static void AcceptHttp(HttpListener listener)
	{
		try
		{
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				ThreadPool.QueueUserWorkItem(_ => ServeHttp(context));
			}
		}
		catch (HttpListenerException) { }
		catch (ObjectDisposedException) { }
	}

	// One request per connection: 4 bytes big-endian ServiceCallEnum and the Serializer bytes of the
	// parameter (no length: read until they make a whole object); the answer is the same shape, then close.
	private static void ServeSocket(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				stream.ReadTimeout = 10000;
				MemoryStream received = new MemoryStream();
				byte[] buffer = new byte[4096];
				int read;
				while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					received.Write(buffer, 0, read);
					if (received.Length > 4 && IsWhole(received.GetBuffer(), (int)received.Length))
					{
						break;
					}
				}
				byte[] request = received.ToArray();
				ServiceCallEnum call = (ServiceCallEnum)BinaryPrimitives.ReadInt32BigEndian(request);
				byte[] param = request.Skip(4).ToArray();
				object result;
				lock (players)
				{
					result = Answer(call, param);
				}
				byte[] callBytes = new byte[4];
				BinaryPrimitives.WriteInt32BigEndian(callBytes, (int)call);
				stream.Write(Serializer.CombineBecomeOne(callBytes, Serializer.ObjectToBytes(result)));
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("game server socket: " + e.Message);
			}
		}
	}

	private static bool IsWhole(byte[] bytes, int length)
	{
		try
		{
			JsonDocument.Parse(new ReadOnlyMemory<byte>(bytes, 4, length - 4)).Dispose();
			return true;
		}
		catch (JsonException)
		{
			return false;
		}
	}

	private static object Answer(ServiceCallEnum call, byte[] param)
	{
		switch (call)
		{
			case ServiceCallEnum.GET_ACTIVE_EVENT_INFO_LIST:
			{
				GetActiveEventInfoListResult result = new GetActiveEventInfoListResult();
				result.eventList = events.Where(e => e.endDate > DateTime.Now).ToList();
				return result;
			}
			case ServiceCallEnum.GET_ALL_EVENT_INFO:
			{
				GetAllEventInfoParam p = Read<GetAllEventInfoParam>(param);
				return events.FirstOrDefault(e => e.eventId == p.eventId);
			}
			case ServiceCallEnum.JOIN_EVENT:
			{
				JoinEventParam p = Read<JoinEventParam>(param);
				JoinEventResult result = new JoinEventResult();
				result.groupId = Join(p.eventId, p.openId, p.userName, p.userIcon).groupId;
				return result;
			}
			case ServiceCallEnum.UPDATE_SCORE:
			{
				UpdateScoreParam p = Read<UpdateScoreParam>(param);
				Player player = Join(p.eventId, p.openId, null, null);
				player.score = Math.Max(player.score ?? p.score, p.score);
				UpdateScoreResult result = new UpdateScoreResult();
				result.eventId = p.eventId;
				result.userRank = RankOf(p.eventId, player);
				return result;
			}
			case ServiceCallEnum.GET_USER_RANK:
			{
				GetUserRankParam p = Read<GetUserRankParam>(param);
				Player player = Find(p.eventId, p.openId);
				GetUserRankResult result = new GetUserRankResult();
				result.eventId = p.eventId;
				result.count = player != null && player.score != null ? RankOf(p.eventId, player) : -1;
				result.groupNum = player != null ? player.groupId : -1;
				return result;
			}
			case ServiceCallEnum.GET_EVENT_TOPN:
			{
				GetEventTopNParam p = Read<GetEventTopNParam>(param);
				GetEventTopNResult result = new GetEventTopNResult();
				result.rankList = Ranked(p.eventId).Take(p.topN).Select(x => ToRank(p.eventId, x)).ToList();
				return result;
			}
			case ServiceCallEnum.GET_RANK:
			{
				GetRankParam p = Read<GetRankParam>(param);
				List<Player> ranked = Ranked(p.eventId);
				Player player = Find(p.eventId, p.openId);
				int index = ranked.Contains(player) ? ranked.IndexOf(player) : ranked.Count;
				NearByRank result = new NearByRank();
				result.higherRanks = ranked.Take(index).TakeLast(NearBy).Select(x => ToRank(p.eventId, x)).ToList();
				result.userSelf = index < ranked.Count ? ToRank(p.eventId, player) : null;
				result.lowerRanks = ranked.Skip(index + 1).Take(NearBy).Select(x => ToRank(p.eventId, x)).ToList();
				return result;
			}
			case ServiceCallEnum.GET_SERVER_TIME:
			{
				GetServerTimeResult result = new GetServerTimeResult();
				result.nowTime = DateTime.Now;
				return result;
			}
		}
		throw new InvalidOperationException("no such call " + call);
	}

	private static T Read<T>(byte[] param)
	{
		return (T)Serializer.BytesToObject(param, typeof(T));
	}

	private static Player Find(int eventId, string openId)
	{
		Dictionary<string, Player> joined;
		Player player;
		if (players.TryGetValue(eventId, out joined) && joined.TryGetValue(openId, out player))
		{
			return player;
		}
		return null;
	}

	private static Player Join(int eventId, string openId, string userName, string userIcon)
	{
		if (!players.ContainsKey(eventId))
		{
			players[eventId] = new Dictionary<string, Player>();
		}
		Dictionary<string, Player> joined = players[eventId];
		if (!joined.ContainsKey(openId))
		{
			Player player = new Player();
			player.user = new User();
			player.user.openId = openId;
			player.user.userName = userName;
			player.user.userIcon = userIcon;
			player.user.stats = new Stats();
			player.groupId = joined.Count / GroupSize;
			joined[openId] = player;
		}
		return joined[openId];
	}

	private static List<Player> Ranked(int eventId)
	{
		if (!players.ContainsKey(eventId))
		{
			return new List<Player>();
		}
		return players[eventId].Values.Where(x => x.score != null).OrderByDescending(x => x.score).ToList();
	}

	// 0 is first; equal scores share a rank.
	private static int RankOf(int eventId, Player player)
	{
		return Ranked(eventId).Count(x => x.score > player.score);
	}

	private static EventRank ToRank(int eventId, Player player)
	{
		EventRank rank = new EventRank();
		rank.rank = RankOf(eventId, player);
		rank.score = player.score.Value;
		rank.user = player.user;
		rank.team = new List<TeamMember>();
		return rank;
	}

	// Tables are the files of src/Resources by name (any folder), any picture is a blank one, and the
	// billing pages answer as print_r of the payment API: balance 0, a spend refused with ret 1004.
	private static void ServeHttp(HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath;
		string name = path.Substring(path.LastIndexOf('/') + 1);
		string file = System.IO.Path.Combine(resources, name);
		byte[] body = null;
		if (name == "Production_OpenApi.php")
		{
			body = Encoding.UTF8.GetBytes("Array\n(\n    [ret] => 0\n    [balance] => 0\n    [save_amt] => 0\n)\n");
		}
		else if (name == "Production_OpenApiSpendMoney.php")
		{
			body = Encoding.UTF8.GetBytes("Array\n(\n    [ret] => 1004\n)\n");
		}
		else if (name.EndsWith(".png"))
		{
			body = blankPicture;
		}
		else if (name.EndsWith(".txt") && File.Exists(file))
		{
			body = File.ReadAllBytes(file);
		}
		if (body == null)
		{
			context.Response.StatusCode = 404;
		}
		else
		{
			context.Response.OutputStream.Write(body);
		}
		context.Response.Close();
	}

	// A 1x1 transparent PNG.
	private static byte[] BlankPicture()
	{
		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		Chunk(png, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0 });
		MemoryStream pixels = new MemoryStream();
		using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
		{
			zlib.Write(new byte[5]);
		}
		Chunk(png, "IDAT", pixels.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	private static void Chunk(Stream png, string type, byte[] data)
	{
		byte[] typeAndData = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		byte[] number = new byte[4];
		BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
		png.Write(number);
		png.Write(typeAndData);
		uint crc = 0xFFFFFFFF;
		foreach (byte b in typeAndData)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++)
			{
				crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
		}
		BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
		png.Write(number);
	}
}
