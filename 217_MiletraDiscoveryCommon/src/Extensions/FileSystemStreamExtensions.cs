using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Miletra.Discovery.Common.Extensions;

public static class FileSystemStreamExtensions
{
    /// <summary>
    /// Asynchronously enumerates lines from a file system stream using a <see cref="StreamReader"/>.
    /// </summary>
    /// <remarks>This method provides an asynchronous enumerator to read lines from the specified
    /// stream.</remarks>
    /// <param name="reader">The <see cref="StreamReader"/> to read lines from.</param>
    /// <param name="cancellationToken">An optional <see cref="CancellationToken"/> to cancel the iteration.</param>
    /// <returns>An <see cref="IAsyncEnumerable{T}"/> that yields strings representing the lines in the stream.</returns>
    public static async IAsyncEnumerable<string> AsAsyncEnumerable(this StreamReader reader,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        while (true)
        {
            string? line = await reader.ReadLineAsync();

            if (line is null)
            {
                break;
            }

            cancellationToken.ThrowIfCancellationRequested();

            yield return line;
        }
    }
}
