// Stand-in for the game server (host): listens on 127.0.0.1, speaks the client's framing (Net.FrameReader),
// logs each request it decodes and answers only from the script it is given; it has no answers of its own.
// Script (JSON): {"connect": [replies], "REQUEST_ID": [replies], ...}, a reply being
// {"id": MESSAGE_ID, "code": ERROR_CODE, "fields": {...}}: the fields fill the Proto class of that id.
// "connect" lists the pushes sent once a client connects; a request's list is sent in order when it arrives.
// Run: dotnet run --project stubs/GameServer -- SCRIPT.json PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using Net;

public class GameServer
{
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
	readonly Dictionary<string, List<JsonElement>> script;
	readonly List<TcpClient> clients = new List<TcpClient>();
	TcpListener listener;
	/// <summary>The requests received: id and the decoded message (null for a BaseCmd).</summary>
	public readonly List<(int id, object msg)> received = new List<(int, object)>();

	public GameServer(string scriptJson)
	{
		script = JsonSerializer.Deserialize<Dictionary<string, List<JsonElement>>>(scriptJson);
	}

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public void Start(int port = 0)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(accept) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Stop();
		lock (clients) foreach (TcpClient c in clients) c.Close();
	}

	void accept()
	{
		try
		{
			while (true)
			{
				TcpClient c = listener.AcceptTcpClient();
				c.NoDelay = true;
				lock (clients) clients.Add(c);
				new Thread(() => serve(c)) { IsBackground = true }.Start();
			}
		}
		catch (SocketException) { }
		// Stop() between two accepts.
		catch (InvalidOperationException) { }
	}

	void serve(TcpClient c)
	{
		try
		{
			NetworkStream s = c.GetStream();
			answer(s, "connect");
			FrameReader reader = new FrameReader();
			byte[] b = new byte[4096];
			int n;
			while ((n = s.Read(b, 0, b.Length)) > 0)
				foreach (ByteCode bc in reader.read(b, n))
				{
					Type t = protoType(bc.id);
					object msg = t == null ? null : MsgUtil.unSerialize(bc.getBody(), t);
					Console.WriteLine("request " + bc.id + " code " + bc.getErrorCode() + " " + JsonSerializer.Serialize(msg, json));
					lock (received) received.Add((bc.id, msg));
					answer(s, bc.id.ToString());
				}
		}
		catch (Exception e)
		{
			Console.WriteLine("connection closed: " + e.Message);
		}
	}

	void answer(Stream s, string key)
	{
		List<JsonElement> replies;
		if (!script.TryGetValue(key, out replies)) return;
		// All the replies of one request go in one write, as one answer.
		MemoryStream all = new MemoryStream();
		foreach (JsonElement r in replies)
		{
			int id = r.GetProperty("id").GetInt32();
			JsonElement e;
			int code = r.TryGetProperty("code", out e) ? e.GetInt32() : 0;
			object msg = r.TryGetProperty("fields", out e) ? e.Deserialize(protoType(id), json) : null;
			byte[] frame = FrameReader.write(id, code, msg);
			all.Write(frame, 0, frame.Length);
			Console.WriteLine("reply " + id + " code " + code);
		}
		s.Write(all.ToArray(), 0, (int)all.Length);
	}

	static Type protoType(int id)
	{
		return typeof(ByteCode).Assembly.GetType("Proto.Proto" + id);
	}

	static void Main(string[] args)
	{
		if (args.Length < 2)
		{
			Console.WriteLine("usage: GameServer SCRIPT.json PORT");
			return;
		}
		GameServer server = new GameServer(File.ReadAllText(args[0]));
		server.Start(int.Parse(args[1]));
		Console.WriteLine("listening on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
