using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;

/// <summary>A message without a body: only its id is sent.</summary>
public class BaseCmd
{
	public readonly int id;

	public BaseCmd(int id)
	{
		this.id = id;
	}
}

/// <summary>A frame received from the server, as the listeners get it.</summary>
public class ByteCode
{
	public readonly int id;
	readonly int code;
	readonly byte[] body;

	public ByteCode(int id, int code, byte[] body)
	{
		this.id = id;
		this.code = code;
		this.body = body;
	}

	public int getErrorCode() { return code; }

	public byte[] getBody() { return body; }
}

/// <summary>Keeps the listeners of each message id and decodes message bodies.</summary>
public class MsgUtil
{
	public delegate void funcDelegate(object data);

	static readonly Dictionary<string, List<funcDelegate>> listeners = new Dictionary<string, List<funcDelegate>>();

	public static void addEventListener(string id, funcDelegate f)
	{
		List<funcDelegate> list;
		if (!listeners.TryGetValue(id, out list)) listeners[id] = list = new List<funcDelegate>();
		list.Add(f);
	}

	public static object unSerialize(byte[] body, Type t)
	{
		return Serializer.NonGeneric.Deserialize(t, new MemoryStream(body));
	}

	/// <summary>The body of a reply or push without an error, else null.</summary>
	public static T read<T>(object bc) where T : class
	{
		ByteCode b = (ByteCode)bc;
		return b.getErrorCode() != 0 ? null : unSerialize(b.getBody(), typeof(T)) as T;
	}

	/// <summary>Sends the body of a reply or push without an error on as the named notification.</summary>
	public static void reply<T>(object bc, string name) where T : class
	{
		T m = read<T>(bc);
		if (m != null)
			AppFacade.getInstance().SendNotification(name, m);
	}

	/// <summary>Hands a received frame to the listeners of its id (main thread).</summary>
	public static void dispatch(ByteCode bc)
	{
		List<funcDelegate> list;
		if (listeners.TryGetValue(bc.id.ToString(), out list))
			foreach (funcDelegate f in list.ToArray()) f(bc);
	}
}
