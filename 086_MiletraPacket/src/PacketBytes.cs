using System;
using System.Runtime.CompilerServices;

namespace Miletra.Packet
{
    /// <summary>
    /// View over a captured frame that never copies it; reads past either end yield null or an
    /// empty view instead of throwing.
    /// </summary>
    public readonly ref struct PacketBytes
    {
        public delegate T SpanParser<out T>(ReadOnlySpan<byte> data);
        
        private readonly ReadOnlySpan<byte> _data;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public PacketBytes(ReadOnlySpan<byte> data)
        {
            this._data = data;
        }
        
        public static PacketBytes Empty => new PacketBytes(ReadOnlySpan<byte>.Empty); 
        public static byte? InvalidByte => null;
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static implicit operator PacketBytes(ReadOnlySpan<byte> data) => new PacketBytes(data);
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static implicit operator ReadOnlySpan<byte>(PacketBytes packet) => packet._data;

        /// <summary>
        /// Parses the value at the specified range using a custom function.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]       
        public T Get<T>(Range range, SpanParser<T> parser, T defaultValue = default)
        {
            var slice = this[range];
            // A range that resolves to nothing skips the parser, so parsers never see an empty
            // span and zero-length fields return defaultValue.
            return !slice.IsEmpty ? parser(slice._data) : defaultValue;
        }

        /// <summary>
        /// Out-of-range indexes, negative ones included, return null so callers can tell a missing
        /// byte from a real zero.
        /// </summary>
        public byte? this[int index] =>
            index < 0 || index >= _data.Length ? InvalidByte : _data[index];

        public PacketBytes this[Range range]
        {
            get
            {
                int start, end;
                // Index.GetOffset does not validate, so a '^' larger than the length gives a
                // negative offset that the check below catches.
                try
                {
                    // This resolves '^' relative to the current length
                    start = range.Start.GetOffset(_data.Length);
                    end = range.End.GetOffset(_data.Length);
                }
                catch
                {
                    return Empty; // Fallback for out-of-bounds or invalid indices
                }

                // Final boundary safety check
                if ((uint)end > (uint)_data.Length || (uint)start > (uint)end)
                {
                    return Empty;
                }

                return _data.Slice(start, end - start); // Implicit conversion back to PacketBytes
            }
        }
        
        public ReadOnlySpan<byte> Bytes => _data;
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public byte[] ToArray() => _data.ToArray();
        
        public bool IsEmpty => _data.IsEmpty;
        public int Length => _data.Length;
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool SequenceEqual(ReadOnlySpan<byte> other) => _data.SequenceEqual(other);
        
        /// <summary>
        /// Removes all trailing occurrences of the specified byte.
        /// </summary>
        public PacketBytes TrimEnd(byte trimElement) => _data.TrimEnd(trimElement);
        public PacketBytes Trim(byte trimElement) => _data.Trim(trimElement);

        /// <summary>
        /// Forward-searches the span for the first occurrence of a Null terminator (0x00).
        /// </summary>
        /// <param name="start">The index to begin searching from.</param>
        /// <returns>The absolute index of the null byte, or the total length if not found.</returns>
        public int FindNullTerminator(int start)
        {
            // Here start is used unchecked: a value below zero or above Length throws rather than
            // returning empty.
            var slice = _data[start..];
            var offset = slice.IndexOf((byte)0);
            // Not found returns Length, so callers can slice up to the result either way.
            return offset >= 0 ? start +  offset : _data.Length;
        }
    }
}
