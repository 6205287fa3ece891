using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;

namespace Net
{
	/// <summary>
	/// The framing of both ends: int32 total length (these 12 header bytes included), int32 message id,
	/// int32 error code, then the protobuf body; all big-endian.
	/// </summary>
	public class FrameReader
	{
		byte[] buf = new byte[4096];
		int len;

		public static byte[] write(int id, int code, object msg)
		{
			MemoryStream ms = new MemoryStream();
			ms.SetLength(12);
			ms.Position = 12;
			if (msg != null && !(msg is BaseCmd)) Serializer.NonGeneric.Serialize(ms, msg);
			byte[] b = ms.ToArray();
			BinaryPrimitives.WriteInt32BigEndian(b, b.Length);
			BinaryPrimitives.WriteInt32BigEndian(b.AsSpan(4), id);
			BinaryPrimitives.WriteInt32BigEndian(b.AsSpan(8), code);
			return b;
		}

		/// <summary>Takes the next n bytes read from the stream and returns the frames they complete.</summary>
		public List<ByteCode> read(byte[] data, int n)
		{
			if (len + n > buf.Length) Array.Resize(ref buf, Math.Max(buf.Length * 2, len + n));
			Buffer.BlockCopy(data, 0, buf, len, n);
			len += n;
			List<ByteCode> frames = new List<ByteCode>();
			int pos = 0;
			while (len - pos >= 12)
			{
				int size = BinaryPrimitives.ReadInt32BigEndian(buf.AsSpan(pos));
				if (size < 12) throw new InvalidDataException("frame length " + size);
				if (len - pos < size) break;
				frames.Add(new ByteCode(BinaryPrimitives.ReadInt32BigEndian(buf.AsSpan(pos + 4)),
					BinaryPrimitives.ReadInt32BigEndian(buf.AsSpan(pos + 8)), buf.AsSpan(pos + 12, size - 12).ToArray()));
				pos += size;
			}
			Buffer.BlockCopy(buf, pos, buf, 0, len - pos);
			len -= pos;
			return frames;
		}
	}
}
