// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IpScanning.Protocols.Portprobe;

public partial class HttpInfo
{
    public System.Collections.Generic.List<string> HttpHeaderWwwAuthenticate { get; set; }
    public System.Collections.Generic.List<string> HttpsCertificateIssuers { get; set; }
    public System.Collections.Generic.List<string> HttpsCertificateSubjects { get; set; }
    public string HttpTitle { get; set; }
    public static void InitializeExclusionsFromConfig(string arg0) => throw new NotImplementedException();
    public bool IsFromSecurityProxy() => throw new NotImplementedException();
}
