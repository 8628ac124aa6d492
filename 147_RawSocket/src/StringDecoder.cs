/*
 * Supplies strings by integer id. Lookup answers from a thread-safe cache when the id is present
 * and otherwise calls Decode. The static constructor creates that cache and sets the Initialized
 * flag before any Lookup can run. ResourceReader reads little-endian integers and byte runs from a
 * stream. Decompress expands a flag-driven literal and back-reference format into a buffer of
 * known length.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static partial class StringDecoder
{
	/// <summary>
	/// Reads little-endian values through a four-byte scratch buffer. For example, the bytes 0x34
	/// 0x12 read as 0x1234.
	/// </summary>
	private sealed class ResourceReader
	{
		private Stream stream;

		private byte[] buffer;

		public ResourceReader(Stream stream)
		{
			this.stream = stream;
			buffer = new byte[4];
		}

		public Stream GetStream()
		{
			return stream;
		}

		public short ReadInt16()
		{
			FillBuffer(2);
			return (short)(buffer[0] | (buffer[1] << 8));
		}

		public int ReadInt32()
		{
			FillBuffer(4);
			return buffer[0] | (buffer[1] << 8) | (buffer[2] << 16) | (buffer[3] << 24);
		}

		private static void ThrowEndOfStream()
		{
			throw new EndOfStreamException();
		}

		/// <summary>
		/// Stream.Read may return fewer bytes than asked for, so this loops. A read of zero bytes
		/// before count is reached throws EndOfStreamException.
		/// </summary>
		private void FillBuffer(int count)
		{
			int offset = 0;
			int read = 0;
			if (count == 1)
			{
				read = stream.ReadByte();
				if (read == -1)
				{
					ThrowEndOfStream();
				}
				buffer[0] = (byte)read;
				return;
			}
			do
			{
				read = stream.Read(buffer, offset, count - offset);
				if (read == 0)
				{
					ThrowEndOfStream();
				}
				offset += read;
			}
			while (offset < count);
		}

		public void Close()
		{
			// The field is cleared before closing, so a second Close finds null and does nothing.
			Stream current = stream;
			stream = null;
			if (current != null)
			{
				current.Close();
			}
			buffer = null;
		}

		/// <summary>
		/// Unlike FillBuffer, a short stream does not throw here: the result is trimmed to the
		/// bytes actually read.
		/// </summary>
		public byte[] ReadBytes(int count)
		{
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			byte[] result = new byte[count];
			int total = 0;
			do
			{
				int read = stream.Read(result, total, count);
				if (read == 0)
				{
					break;
				}
				total += read;
				count -= read;
			}
			while (count > 0);
			if (total != result.Length)
			{
				byte[] trimmed = new byte[total];
				Buffer.BlockCopy(result, 0, trimmed, 0, total);
				result = trimmed;
			}
			return result;
		}
	}

	private static ResourceReader reader;

	private static int keySeed;

	private static byte[] sharedKey;

	private static ConcurrentDictionary<int, string> cache;

	private static byte[] publicKeyToken;

	private static short keyLength;

	private static StringDecodeFlags flags;

	private static int mode;

	private static int key;

	[MethodImpl(MethodImplOptions.NoInlining)]
	static StringDecoder()
	{
		int first = 1032295279;
		int second = -1068406544 - first;
		cache = new ConcurrentDictionary<int, string>();
		flags = StringDecodeFlags.Initialized | flags;
		keySeed += -~-~-~~-~(first + -1100602336 + second);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string Lookup(int id)
	{
		if (cache.TryGetValue(id, out var value))
		{
			return value;
		}
		return Decode(id, true);
	}

	private static AssemblyName GetAssemblyName(Assembly assembly)
	{
		try
		{
			return assembly.GetName();
		}
		catch
		{
			// If GetName throws, the name is parsed from FullName instead.
			return new AssemblyName(assembly.FullName);
		}
	}

	private static byte[] GetPublicKeyToken(AssemblyName assemblyName)
	{
		byte[] token = assemblyName.GetPublicKeyToken();
		// An empty token is turned into null, so callers test a single "no token" case.
		if (token != null && token.Length == 0)
		{
			token = null;
		}
		return token;
	}

	private static void Decompress(byte[] input, int inputIndex, byte[] output)
	{
		int outputIndex = 0;
		int flagByte = 0;
		int flagMask = 128;
		int outputLength = output.Length;
		while (outputIndex < outputLength)
		{
			// Starting at 128 makes the first shift reach 256, which loads the first flag byte.
			// Each flag byte then governs the next eight tokens, lowest bit first.
			if ((flagMask <<= 1) == 256)
			{
				flagMask = 1;
				flagByte = input[inputIndex++];
			}
			if ((flagByte & flagMask) != 0)
			{
				// Example: bytes 0x0C 0x05 give a length of (0x0C >> 2) + 3 = 6 and an offset of
				// 0x0C05 & 0x3FF = 5. Six bytes are copied from five positions back, so the
				// overlapping copy repeats the last five bytes.
				int length = (input[inputIndex] >> 2) + 3;
				int offset = ((input[inputIndex] << 8) | input[inputIndex + 1]) & 0x3FF;
				inputIndex += 2;
				int source = outputIndex - offset;
				// A reference that points before the start of the output ends decoding, leaving
				// the remaining output bytes as they were.
				if (source < 0)
				{
					return;
				}
				while (--length >= 0 && outputIndex < outputLength)
				{
					output[outputIndex++] = output[source++];
				}
			}
			else
			{
				output[outputIndex++] = input[inputIndex++];
			}
		}
	}
}
