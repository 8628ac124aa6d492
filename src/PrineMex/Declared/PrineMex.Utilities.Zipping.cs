// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Zipping;

public partial class AgentQueueItem
{
    public System.Guid AssetId { get; set; }
    public byte[] CompressedData { get; set; }
    public static PrineMex.Utilities.Zipping.AgentQueueItem CreateForLsAgent(System.Guid assetId, byte[] compressedData, PrineMex.LsAgentScanSource lsAgentScanSource, System.DateTime scanDate) => throw new NotImplementedException();
    public static PrineMex.Utilities.Zipping.AgentQueueItem CreateForLsPush(string assetUnique, string uncompressedData, System.DateTime scanDate) => throw new NotImplementedException();
    public bool FromLsAgent { get; set; }
    public System.ReadOnlySpan<char> GetScanData(object decompress, System.Text.Encoding uTF8) => throw new NotImplementedException();
    public bool IsCompressed { get; set; }
    public dynamic LsAgentScanSource { get; set; }
    public object ScanDate { get; set; }
}

public enum EnqueueResult { Enqueued, MaxQueueSizeReached }

public static partial class ZippingUtils
{
    public static byte[] Compress(byte[] arg0) => throw new NotImplementedException();
    public static dynamic Decompress { get; set; }
    // the text UTF-8 encoded and gzipped, the stream left at its end (the caller seeks to 0)
    public static System.IO.MemoryStream GZipStringToMemoryStream(string arg0)
    {
        var stream = new System.IO.MemoryStream();
        using (var gzip = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Compress, true)) gzip.Write(System.Text.Encoding.UTF8.GetBytes(arg0));
        return stream;
    }
}
