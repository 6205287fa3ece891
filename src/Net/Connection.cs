using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using Net;

public interface IConnection
{
	/// <summary>Sends a Proto message (id from its class name, Proto11400007 -> 11400007) or a BaseCmd.</summary>
	void sendMsg<T>(T msg);
}

/// <summary>Hands out the connection to the game server whose address is in config/server.json.</summary>
public class ConnectionManager
{
	static readonly Connection con = new Connection();

	public static IConnection getConnection(string name = "default")
	{
		return con;
	}

	/// <summary>Connects to the server of config/server.json; a test passes the port of its own server.</summary>
	public static void connect(int port = 0)
	{
		JsonElement cfg = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "config", "server.json"))).RootElement;
		con.connect(cfg.GetProperty("host").GetString(), port != 0 ? port : cfg.GetProperty("port").GetInt32());
	}

	static int ready;

	/// <summary>Called by the frame loop each frame: hands the frames received before the last call to MsgUtil's
	/// listeners, so a reply comes a frame after its request at the soonest, as over a real network.</summary>
	public static void update()
	{
		ByteCode bc;
		for (int n = ready; n > 0 && con.received.TryDequeue(out bc); n--) MsgUtil.dispatch(bc);
		lock (con.received) ready = con.received.Count;
	}
}

namespace Net
{
	/// <summary>The TCP connection: sends from the main thread; a reader thread queues the frames received.</summary>
	public class Connection : IConnection
	{
		TcpClient client;
		NetworkStream stream;
		public readonly ConcurrentQueue<ByteCode> received = new ConcurrentQueue<ByteCode>();

		public void connect(string host, int port)
		{
			if (client != null) client.Close();
			client = new TcpClient(host, port) { NoDelay = true };
			NetworkStream s = stream = client.GetStream();
			new Thread(() => readLoop(s)) { IsBackground = true }.Start();
		}

		void readLoop(NetworkStream s)
		{
			FrameReader reader = new FrameReader();
			byte[] b = new byte[4096];
			int n;
			try
			{
				while ((n = s.Read(b, 0, b.Length)) > 0)
					lock (received) foreach (ByteCode bc in reader.read(b, n)) received.Enqueue(bc);
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
		}

		public void sendMsg<T>(T msg)
		{
			BaseCmd cmd = msg as BaseCmd;
			byte[] b = FrameReader.write(cmd != null ? cmd.id : int.Parse(msg.GetType().Name.Substring(5)), 0, msg);
			stream.Write(b, 0, b.Length);
		}
	}
}

// Imported by files of src/ that use nothing from them.
namespace cmd { }
namespace LZ4 { }
namespace Torbedex.Util { }
namespace Data { }
