/*
 * Returns text for an integer id, reading it from an embedded resource of this assembly on first
 * use and caching it. GetString checks a concurrent cache without locking. On a miss, Resolve
 * locks that cache, opens the resource once, derives a numeric key from a seeded hash, seeks to an
 * offset mixed from the id and that key, and reads an entry header and its bytes. After the lock
 * it unscrambles the bytes, may decompress them, and builds a string from one or two bytes per
 * character. Results are interned and cached unless the entry says not to, and once the cache
 * holds a set number of entries the reader and key material are dropped.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal static partial class StringResolver {
	/// <summary>
	/// Wraps the resource stream with little-endian integer reads through a reused four-byte
	/// buffer.
	/// </summary>
	private sealed class ResourceReader {
		private Stream stream;
		private byte[] buffer;
		public ResourceReader (Stream stream) {
			this.stream = stream;
			buffer = new byte [4];
		}
		public Stream GetStream () {
			return stream;
		}
		public short ReadInt16 () {
			Fill (2);
			return (short) (buffer [0] | buffer [1] << 8);
		}
		public int ReadInt32 () {
			Fill (4);
			return buffer [0] | buffer [1] << 8 | buffer [2] << 16 | buffer [3] << 24;
		}
		static void ThrowEndOfStream () {
			throw new EndOfStreamException ();
		}
		/// <summary>
		/// Loops because Stream.Read may return fewer bytes than asked. A zero-byte read before
		/// count bytes arrive throws EndOfStreamException.
		/// </summary>
		void Fill (int count) {
			int read = 0;
			int result = 0;
			if (count == 1) {
				result = stream.ReadByte ();
				if (result == -1)
					ThrowEndOfStream ();
				buffer [0] = (byte) result;
				return;
			}
			do {
				result = stream.Read (buffer, read, count - read);
				if (result == 0)
					ThrowEndOfStream ();
				read += result;
			}
			while (read < count);
		}
		public void ReleaseResources () {
			Stream s = stream;
			stream = null;
			if (s != null)
				s.Close ();
			buffer = null;
		}
		/// <summary>
		/// Unlike Fill, a stream that ends early doesn't throw here: the array is trimmed to the
		/// bytes actually read.
		/// </summary>
		public byte[] ReadBytes (int count) {
			if (count < 0)
				throw new ArgumentOutOfRangeException ();
			var result = new byte [count];
			int offset = 0;
			do {
				int num = stream.Read (result, offset, count);
				if (num == 0)
					break;
				offset += num;
				count -= num;
			}
			while (count > 0);
			if (offset != result.Length) {
				var array = new byte [offset];
				Buffer.BlockCopy (result, 0, array, 0, offset);
				result = array;
			}
			return result;
		}
	}
	private static ResourceReader reader;
	/// <summary>
	/// Added to once in the static constructor and zeroed after its first use in Resolve, so it
	/// feeds only the first key derivation.
	/// </summary>
	private static int seedAccumulator;
	private static byte[] sharedKey;
	private static ConcurrentDictionary <int, string> Cache;
	private static byte[] publicKeyToken;
	/// <summary>
	/// Set only when the resource has no shared key. A value of -1 means each entry stores its own
	/// key length.
	/// </summary>
	private static short keyLength;
	private static ResolveOptions options;
	private static int state;
	private static int key;
	[MethodImpl (MethodImplOptions.NoInlining)]
	static StringResolver () {
		int seed = -1475150245;
		int mask = seed ^ -2063690100;
		Cache = new ConcurrentDictionary <int, string> ();
		options = (ResolveOptions) 16 | options;
		seedAccumulator += -~-~-~~-~(-1796116079 + seed - mask);
	}
	[MethodImpl (MethodImplOptions.NoInlining)]
	internal static string GetString (int id) {
		// Cache hits skip the lock entirely, and only misses go on to Resolve.
		if (Cache.TryGetValue (id, out string str))
			return str;
		return Resolve (id, true);
	}
	[MethodImpl (MethodImplOptions.NoInlining)]
	static string Resolve (int id, bool cache) {
		int seedA = 192351756;
		int seedB = -1777685850 ^ seedA;
		string result = null;
		bool redirected = false;
		// Loops only to follow redirects: an entry can point to another id, and the next pass
		// tries the cache for that id before reading again.
		while (true) {
			if (redirected && Cache.TryGetValue (id, out result))
				return result;
			int header;
			int mix;
			int currentState;
			int expectedState;
			int flagsWord;
			int marker;
			byte[] data;
			byte[] entryKey;
			byte[] token;
			bool lockTaken = false;
			ConcurrentDictionary <int, string> sync = Cache;
			try {
				// Everything that moves or reads the shared stream position runs under this lock,
				// on the same object the cleanup below locks.
				Monitor.Enter (sync, ref lockTaken);
				if (reader == null) {
					Assembly executing = Assembly.GetExecutingAssembly ();
					Assembly assembly;
					try {
						assembly = Assembly.GetCallingAssembly ();
					}
					catch (PlatformNotSupportedException) {
						assembly = executing;
					}
					state |= -1461959628 - seedA ^ seedB;
					var stringBuilder = new StringBuilder ();
					int word = seedA + -495715609 - seedB;
					stringBuilder.Append ((char) (byte) (word >> 16)).Append ((char) (byte) (word >> 8)).Append ((char) (byte) (word >> 24)).Append ((char) (byte) word);
					word = -54337584 - seedA ^ seedB;
					stringBuilder.Append ((char) (byte) (word >> 16)).Append ((char) (byte) (word >> 8)).Append ((char) (byte) (word >> 24)).Append ((char) (byte) word);
					word = seedA + -195697153 - seedB;
					stringBuilder.Append ((char) (byte) word).Append ((char) (byte) (word >> 8)).Append ((char) (byte) (word >> 16)).Append ((char) (byte) (word >> 24));
					// The resource name comes from three computed words, one low byte per
					// character, with each word in its own byte order.
					Stream stream = executing.GetManifestResourceStream (stringBuilder.ToString ());
					reader = new ResourceReader (stream);
					// A nonzero first value is the length of one key shared by all entries. Zero
					// means a key-length word follows instead.
					short sharedKeyLength = (short) (reader.ReadInt16 () ^ (short) (-~-~~-(-~~(1845084874 - seedA + seedB))));
					if (sharedKeyLength == 0)
						keyLength = (short) (reader.ReadInt16 () ^ (short) ~-(-~-~~-(-~~(-1777690217 ^ seedA ^ seedB))));
					else
						sharedKey = reader.ReadBytes (sharedKeyLength);
					assembly = executing;
					AssemblyName assemblyName = GetAssemblyName (assembly);
					publicKeyToken = GetPublicKeyToken (assemblyName);
					mix = seedAccumulator;
					seedAccumulator = 0;
					mix ^= -1391064427 - seedA + seedB;
					mix ^= seedA + -1618487364 ^ seedB;
					int hash = (1928868287 ^ seedA) - seedB ^ mix;
					int step = -1460358421 - seedA ^ seedB;
					int seed = hash;
					// Hashes up to seven values from XorTransformSequence seeded with the starting
					// hash. After each value, step shrinks by (3 + hash) >> 8.
					ITypedCursor <int> cursor = ((ITypedSequence <int>) new Iterators.XorTransformSequence (1777685848 ^ seedA | seedB) { Seed = seed }).GetEnumerator ();
					try {
						while (cursor.MoveNext ()) {
							int value = cursor.Current ();
							hash ^= value - step;
							step -= 3 + hash >> 8;
						}
					}
					finally {
						if (cursor != null)
							cursor.Release ();
					}
					mix ^= ~-~-(-~~-~(1158664632 + seedA - seedB));
					// Integer % keeps the dividend's sign, so this term may be negative.
					int product = hash * (-1460353181 - seedA - seedB) % ((1868474191 ^ seedA) + seedB);
					mix = product + mix;
					key = mix;
					state = state & (seedA ^ -1711974956 ^ seedB) ^ -1460351686 - seedA - seedB;
					if (((int) options & -~-~-~-~~-~(1460358476 + seedA ^ seedB)) == 0)
						state = (1777600796 ^ seedA) + seedB;
				}
				else {
					mix = key;
				}
				// In this state a fixed three-character string is returned without touching the
				// resource.
				if (state == (-1845100284 + seedA ^ seedB)) {
					char[] chars = new char [3];
					chars [0] = (char) (1845062074 - seedA + seedB);
					chars [1] = '0';
					chars [2] = (char) (-1777685762 ^ seedA ^ seedB);
					result = new string (chars);
					return result;
				}
				// The id and the key together give the entry's stream position. The same offset is
				// then XORed into the key length and header words read there.
				int offset = id ^ 1691697781 - seedA - seedB ^ mix;
				offset ^= seedA + -2142280751 + seedB;
				reader.GetStream ().Position = (long) offset;
				if (sharedKey != null)
					entryKey = sharedKey;
				else {
					short entryKeyLength;
					if (keyLength == -1)
						entryKeyLength = (short) (reader.ReadInt16 () ^ -1460333059 - seedA - seedB ^ offset);
					else
						entryKeyLength = keyLength;
					if (entryKeyLength == 0)
						entryKey = null;
					else {
						entryKey = reader.ReadBytes (entryKeyLength);
						// Each key byte is XORed with one byte of key, low byte first. pos & 3
						// picks the byte and << 3 turns it into a shift, so pos 5 uses bits 8 to
						// 15.
						for (int pos = 0; pos != entryKey.Length; pos = 1 + pos)
							entryKey [pos] ^= (byte) (key >> ((pos & 3) << 3));
					}
				}
				header = reader.ReadInt32 () ^ offset ^ ~-(-~~-~-~(seedA + 1994673411 ^ seedB)) ^ mix;
				// A sentinel header marks a redirect: the next four bytes, reordered and XORed,
				// become the new id and the loop restarts.
				if (header == (1777685848 ^ seedA | seedB)) {
					byte[] redirect = reader.ReadBytes (4);
					id = 1927255798 + seedA - seedB ^ mix;
					id = (redirect [2] | redirect [3] << 16 | redirect [0] << 8 | redirect [1] << 24) ^ -id;
					redirected = true;
					continue;
				}
				currentState = state;
				expectedState = (seedA ^ 1777200592) + seedB;
				flagsWord = header;
				marker = currentState - 12;
				// Masking leaves the payload byte count. The full word stays in flagsWord for the
				// three flag tests after the lock.
				header &= seedA + -2029302455 ^ seedB;
				data = reader.ReadBytes (header);
				token = publicKeyToken;
			}
			finally {
				if (lockTaken)
					Monitor.Exit (sync);
			}
			bool narrow = (flagsWord & (seedA ^ -1240814938) - seedB) != 0;
			bool compressed = (flagsWord & -302421662 - seedA + seedB) != 0;
			bool noCache = (flagsWord & (-771320162 + seedA ^ seedB)) != 0;
			// entryKey must hold at least three bytes here.
			byte salt = entryKey [1];
			int count = data.Length;
			byte previous = (byte) (11 + count ^ 7 + salt);
			uint lcg = (entryKey [0] | (uint) entryKey [2] << 8) + ((uint) previous << 3);
			ushort keyStream = 0;
			// A new 16-bit keystream word is drawn every two bytes, with the low byte used at even
			// indexes and the high byte at odd ones. Each byte is also XORed with the salt and
			// with 3 plus the previous stored byte, so index 1 depends on the stored byte at index
			// 0.
			for (int index = 0; index < count; index = 1 + index) {
				if ((1 & index) == 0) {
					lcg = lcg * (uint) (-1460144461 - seedA - seedB) + (uint) (seedA + -1847317411 ^ seedB);
					keyStream = (ushort) (lcg >> 16);
				}
				byte streamByte = (byte) keyStream;
				keyStream >>= 8;
				byte current = data [index];
				data [index] = (byte) (current ^ salt ^ 3 + previous ^ streamByte);
				previous = current;
			}
			// The token pass runs when exactly one of two things holds: a public key token is
			// present, or state differs from expectedState.
			if ((token != null) != (currentState != expectedState)) {
				for (int i = 0; i < header; i++) {
					// Token bytes cycle every eight positions and are rotated left by three bits,
					// e.g. 0x81 becomes 0x0C.
					byte keyByte = token [7 & i];
					keyByte = (byte) (keyByte << 3 | keyByte >> 5);
					data [i] = (byte) (data [i] ^ keyByte);
				}
			}
			int length;
			byte[] plain;
			if (!compressed) {
				length = header;
				plain = data;
			}
			else {
				// Compressed entries begin with the expanded length, its bytes stored as [1], [0],
				// [3], [2] from most to least significant. The packed data follows at index 4.
				length = data [2] | data [0] << 16 | data [3] << 8 | data [1] << 24;
				plain = new byte [length];
				Decompress (data, 4, plain);
			}
			// Narrow strings use one byte per character. Otherwise, byte pairs form little-endian
			// UTF-16 units.
			if (narrow && marker == expectedState - 12) {
				char[] narrowChars = new char [length];
				for (int i = 0; i < length; i++)
					narrowChars [i] = (char) plain [i];
				result = new string (narrowChars);
			}
			else {
				char[] wideChars = new char [length / 2];
				int charIndex = 0;
				for (int i = 0; i < length; i += 2)
					wideChars [charIndex++] = (char) (plain [i] | plain [i + 1] << 8);
				result = new string (wideChars);
			}
			marker += (-1777685723 ^ seedA) - seedB + (marker & 3) << 5;
			// If the state-derived marker doesn't match, the text is replaced by a number computed
			// from id and header and formatted with a one-character format string.
			if (marker != expectedState - 12 + ((seedA + -1845061943 ^ seedB) + (expectedState - 12 & 3) << 5)) {
				int fallback = id + header ^ (-1761812178 ^ seedA) - seedB ^ marker & (-1460359245 - seedA ^ seedB);
				var formatBuilder = new StringBuilder ();
				int formatWord = (seedA ^ 1777685922) + seedB;
				formatBuilder.Append ((char) (byte) formatWord);
				result = fallback.ToString (formatBuilder.ToString ());
			}
			if (!noCache & cache) {
				result = string.Intern (result);
				Cache [id] = result;
				// At a fixed entry count the stream is closed and the key material cleared under
				// the same lock, so a later miss takes the reader == null branch again.
				if (Cache.Count == (-1460358400 - seedA ^ seedB)) {
					lock (Cache) {
						if (reader != null) {
							reader.ReleaseResources ();
							reader = null;
							sharedKey = null;
							publicKeyToken = null;
						}
					}
				}
			}
			return result;
		}
	}
	/// <summary>
	/// Falls back to parsing FullName when GetName throws.
	/// </summary>
	static AssemblyName GetAssemblyName (Assembly assembly) {
		try {
			return assembly.GetName ();
		}
		catch {
			return new AssemblyName (assembly.FullName);
		}
	}
	static byte[] GetPublicKeyToken (AssemblyName assemblyName) {
		byte [] r = assemblyName.GetPublicKeyToken ();
		// An empty token becomes null so the token pass in Resolve treats it as absent.
		if (r != null && r.Length == 0)
			r = null;
		return r;
	}
	/// <summary>
	/// Expands an LZ77-style stream until target is full. Each flag byte supplies eight bits, least
	/// significant first. A set bit means a two-byte back-reference and a clear bit means one
	/// literal byte.
	/// </summary>
	static void Decompress (byte[] source, int sourceIndex, byte[] target) {
		int pos = 0;
		int flags = 0;
		// Starting at 128 makes the first shift reach 256, so the first flag byte is loaded before
		// anything else.
		int bit = 128;
		int total = target.Length;
		while (pos < total) {
			if ((bit = bit << 1) == 256) {
				bit = 1;
				flags = source [sourceIndex++];
			}
			if ((flags & bit) != 0) {
				// Length is the top six bits plus 3 and distance is the low ten bits of the pair.
				// For example, bytes 0x08 0x05 copy five bytes from five back.
				int length = (source [sourceIndex] >> 2) + 3;
				int distance = ((source [sourceIndex] << 8 | source [sourceIndex + 1])) & 1023;
				sourceIndex += 2;
				int from = pos - distance;
				// A reference before the start of the output ends decompression, leaving the rest
				// of target as zeros.
				if (from < 0)
					return;
				// Copying one byte at a time lets a distance shorter than the length repeat recent
				// output.
				while ((length = length - 1) >= 0 && pos < total)
					target [pos++] = target [from++];
			}
			else
				target [pos++] = source [sourceIndex++];
		}
	}
}
