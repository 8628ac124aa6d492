/*
 * Reads a whole file through the injected file system into an array sized from the stream length.
 * ReadExactly throws if fewer bytes arrive.
 */
using System.IO.Abstractions;

namespace Miletra.OnPremise.AutoUpdate.Utilities
{
    public static class FileConverter
    {
        public static byte[] GetBinaryFile(string filename, IFileSystem fileSystem)
        {
            using var fs = fileSystem.FileStream.New(filename, FileMode.Open, FileAccess.Read);
            var bytes = new byte[fs.Length];
            fs.ReadExactly(bytes);
            return bytes;
        }
    }
}
