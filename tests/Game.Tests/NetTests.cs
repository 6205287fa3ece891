/*
 * Exercises the network layer against a local GameServer, without the game harness. serve starts a
 * server with a script and connects the default connection to its port. pump calls the connection
 * update until a listener has fired. Listeners are registered by reply id and either decode the
 * ByteCode body or read its error code. The frame test drives FrameReader directly on joined and
 * split buffers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Net;
using Proto;
using Xunit;

public class NetTests
{
	static GameServer serve(string script)
	{
		GameServer server = new GameServer(script);
		server.Start();
		ConnectionManager.connect(server.Port);
		return server;
	}

	/// <summary>
	/// Runs up to 500 updates 10 ms apart, about five seconds in all; if nothing arrives in that
	/// time, the assertions that follow fail.
	/// </summary>
	static void pump(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			ConnectionManager.update();
			Thread.Sleep(10);
		}
	}

	[Fact]
	public void MessageRoundTripsThroughTheServer()
	{
		GameServer server = serve("{\"11400007\": [{\"id\": 51400007, \"fields\": {\"act_detail\": {\"content\": \"cat\", \"source_gold_rate\": [2, 3]}}}]}");
		Proto51400007 reply = null;
		MsgUtil.addEventListener("51400007", bc => reply = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51400007)) as Proto51400007);
		ConnectionManager.getConnection("default").sendMsg(new Proto11400007 { act_index = 4 });
		pump(() => reply != null);
		server.Stop();
		Assert.Equal(4, ((Proto11400007)server.received[0].msg).act_index);
		Assert.Equal("cat", reply.act_detail.content);
		Assert.Equal(new List<int> { 2, 3 }, reply.act_detail.source_gold_rate);
	}

	[Fact]
	public void ErrorCodeReachesTheListener()
	{
		GameServer server = serve("{\"11403410\": [{\"id\": 51403410, \"code\": 7}]}");
		int code = -1;
		MsgUtil.addEventListener("51403410", bc => code = ((ByteCode)bc).getErrorCode());
		ConnectionManager.getConnection("default").sendMsg(new BaseCmd(11403410));
		pump(() => code != -1);
		server.Stop();
		Assert.Equal(11403410, server.received[0].id);
		Assert.Equal(7, code);
	}

	[Fact]
	public void FramesAreDecodedAcrossReads()
	{
		// The second frame has error code 3 and no body, so a single read must decode two frames
		// that differ in shape.
		byte[] a = FrameReader.write(80400120, 0, new Proto80400120 { open = 1 }), b = FrameReader.write(80400121, 3, null);
		byte[] both = new byte[a.Length + b.Length];
		a.CopyTo(both, 0);
		b.CopyTo(both, a.Length);
		FrameReader reader = new FrameReader();
		List<ByteCode> first = reader.read(both, both.Length);
		Assert.Equal(new[] { 80400120, 80400121 }, first.ConvertAll(f => f.id));
		Assert.Equal(1, ((Proto80400120)MsgUtil.unSerialize(first[0].getBody(), typeof(Proto80400120))).open);
		Assert.Equal(3, first[1].getErrorCode());
		// The reader keeps the first five bytes of a frame and returns nothing; the remaining
		// bytes then complete that frame.
		Assert.Empty(reader.read(a, 5));
		List<ByteCode> split = reader.read(a[5..], a.Length - 5);
		Assert.Equal(80400120, split[0].id);
	}
}
