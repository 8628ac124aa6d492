/*
 * A view of a range inside a byte array that shares the array rather than copying it, so writes
 * through AsSpan change the backing array and every segment over it. The constructors check bounds
 * against the whole array, and Slice narrows relative to the current view.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miletra.Packet.Crafting {

	public readonly struct ByteArraySegment {
		readonly byte[] _bytes;
		readonly int _offset;
		readonly int _length;

		public ByteArraySegment (byte[] bytes) {
			ArgumentNullException.ThrowIfNull (bytes, StringResolver.GetString (940440939));
			_bytes = bytes; _offset = 0; _length = bytes.Length;
		}
		public ByteArraySegment (byte[] bytes, int offset, int length) {
			ArgumentNullException.ThrowIfNull (bytes, StringResolver.GetString (940440939));
			ArgumentOutOfRangeException.ThrowIfNegative (offset, StringResolver.GetString (940440959));
			ArgumentOutOfRangeException.ThrowIfNegative (length, StringResolver.GetString (940440944));
			if (offset + length > bytes.Length)
				throw new ArgumentOutOfRangeException (StringResolver.GetString (940440901), $"{StringResolver.GetString (940440920)}{offset}{StringResolver.GetString (940440875)}{length}{StringResolver.GetString (940440886)}{bytes.Length}{StringResolver.GetString (940440857)}");
			_bytes = bytes; _offset = offset; _length = length;
		}
		/// <summary>
		/// The whole backing array, not the range, so callers must add Offset themselves.
		/// </summary>
		public byte[] Bytes => _bytes;
		public int Offset => _offset;
		public int Length => _length;

		public Span <byte> AsSpan () => Bytes.AsSpan (Offset, Length);
		public ReadOnlySpan <byte> AsReadOnlySpan () => Bytes.AsSpan (Offset, Length);

		public ByteArraySegment Slice (int offset, int length) {
			// The sum is compared as unsigned, so a negative sum counts as out of range.
			if ((uint) (offset + length) > (uint) Length)
				throw new ArgumentOutOfRangeException (StringResolver.GetString (940441070), $"{StringResolver.GetString (940440920)}{offset}{StringResolver.GetString (940440875)}{length}{StringResolver.GetString (940441061)}{Length}{StringResolver.GetString (940440857)}");
			// Offsets stack: slicing (4, 6) from a segment at offset 10 gives offset 14 with
			// length 6.
			return new ByteArraySegment (Bytes, Offset + offset, length);
		}

		[ExcludeFromCodeCoverage]
		public override string ToString () => $"{StringResolver.GetString (940441026)}{Offset}{StringResolver.GetString (940441002)}{Offset + Length}{StringResolver.GetString (940440995)}";
	}
}
