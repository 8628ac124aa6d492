// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IpScanning.Protocols.Portprobe;

public partial class HttpInfo
{
    public static void InitializeExclusionsFromConfig(string arg0) => throw new NotImplementedException();
    public bool IsFromSecurityProxy() => throw new NotImplementedException();
}

public enum HttpProtocol { Http, Https }
