using System;
using System.Collections.Generic;

namespace Miletra.Discovery.Common.Extensions
{
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Splits a byte array into a list of <see cref="ReadOnlyMemory{Byte}"/> chunks of the specified size.
        /// </summary>
        /// <remarks>The last element in the returned sequence may contain fewer than <paramref name="chunkSize"/>
        /// bytes if the input array's length is not evenly divisible by the chunk size.</remarks>
        /// <param name="bytes">The byte array to split into chunks.</param>
        /// <param name="chunkSize">The maximum number of bytes each chunk will contain.</param>
        /// <returns>An enumerable containing chunks of the original byte array. The last chunk may be shorter than the specified
        /// chunk size.</returns>
        public static IEnumerable<ReadOnlyMemory<byte>> SplitIntoSharedMemoryChunks(this byte[] bytes, int chunkSize)
        {
            var memory = new ReadOnlyMemory<byte>(bytes);
            int completeChunks = memory.Length / chunkSize;
            int lastChunkSize = memory.Length % chunkSize;

            for (int i = 0; i < completeChunks; i++)
            {
                yield return memory.Slice(i * chunkSize, chunkSize);
            }

            if (lastChunkSize > 0)
            {
                yield return memory.Slice(completeChunks * chunkSize, lastChunkSize);
            }
        }

        /// <summary>
        /// Splits the specified byte array into segments using the provided delimiter sequence.
        /// </summary>
        /// <remarks>The split segments are returned as <see cref="ReadOnlyMemory{T}"/> of <see cref="byte"/> instances.
        /// The delimiter sequence is not included in the returned segments. If the delimiter does not appear in the input, the
        /// entire memory range is returned as a single segment.</remarks>
        /// <param name="memory">The byte array to be split into segments.</param>
        /// <param name="delimiter">The sequence of bytes used to mark the boundaries between segments. Cannot be empty.</param>
        /// <returns>An enumerable collection of read-only memory regions, each representing a segment of the original array
        /// separated by the delimiter sequence.</returns>
        public static IEnumerable<ReadOnlyMemory<byte>> SplitOnSharedMemoryDelimiter(
            this byte[] memory, byte[] delimiter)
        {
            ReadOnlyMemory<byte> remaining = new ReadOnlyMemory<byte>(memory);
            int start = 0;

            while (true)
            {
                ReadOnlyMemory<byte> span = remaining[start..];
                int index = span.Span.IndexOf(delimiter);

                if (index == -1)
                {
                    yield return span;
                    break;
                }

                if (index > 0)
                {
                    yield return span[..index];
                }

                start += index + delimiter.Length;
            }
        }
    }
}
