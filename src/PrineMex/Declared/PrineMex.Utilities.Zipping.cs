// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Zipping;

public partial class AgentQueueItem
{
    public System.Guid AssetId { get; set; }
    public byte[] CompressedData { get; set; }
    // an LsAgent scan arrives compressed with its agent key; a push scan arrives as plain text with its asset unique
    private string uncompressedData;
    public string AssetUnique { get; set; }
    public static PrineMex.Utilities.Zipping.AgentQueueItem CreateForLsAgent(System.Guid assetId, byte[] compressedData, PrineMex.LsAgentScanSource lsAgentScanSource, System.DateTime scanDate) =>
        new() { AssetId = assetId, CompressedData = compressedData, IsCompressed = true, FromLsAgent = true, LsAgentScanSource = lsAgentScanSource, ScanDate = scanDate };
    public static PrineMex.Utilities.Zipping.AgentQueueItem CreateForLsPush(string assetUnique, string uncompressedData, System.DateTime scanDate) =>
        new() { AssetUnique = assetUnique, uncompressedData = uncompressedData, ScanDate = scanDate };
    public bool FromLsAgent { get; set; }
    public string GetScanData(System.Func<byte[], byte[]> decompress, System.Text.Encoding encoding) => IsCompressed ? encoding.GetString(decompress(CompressedData)) : uncompressedData;
    public bool IsCompressed { get; set; }
    public PrineMex.LsAgentScanSource LsAgentScanSource { get; set; }
    public System.DateTime ScanDate { get; set; }
}

public enum EnqueueResult { Enqueued, MaxQueueSizeReached }

public static partial class ZippingUtils
{
    // gzip, as the agent queue's ".lsagent.gzip" files hold it
    public static byte[] Compress(byte[] arg0)
    {
        var stream = new System.IO.MemoryStream();
        using (var gzip = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Compress, true)) gzip.Write(arg0);
        return stream.ToArray();
    }
    public static byte[] Decompress(byte[] data)
    {
        using var gzip = new System.IO.Compression.GZipStream(new System.IO.MemoryStream(data), System.IO.Compression.CompressionMode.Decompress);
        var stream = new System.IO.MemoryStream();
        gzip.CopyTo(stream);
        return stream.ToArray();
    }
    // the text UTF-8 encoded and gzipped, the stream left at its end (the caller seeks to 0)
    public static System.IO.MemoryStream GZipStringToMemoryStream(string arg0)
    {
        var stream = new System.IO.MemoryStream();
        using (var gzip = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Compress, true)) gzip.Write(System.Text.Encoding.UTF8.GetBytes(arg0));
        return stream;
    }
}
