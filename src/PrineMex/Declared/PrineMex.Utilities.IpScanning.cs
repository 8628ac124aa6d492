// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.IpScanning;

public enum HttpProtocol { Http, Https }

public static partial class HttpUtils
{
    public static string DownloadString(object arg0) => throw new NotImplementedException();
}

public partial class PortScanner
{
    public PortScanner(string name, int arg1) { }
    public object GetCheckedOpenPorts() => throw new NotImplementedException();
    public void RecordCheckedPortTcp(ushort port, bool open) => throw new NotImplementedException();
}
