// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.CertificateScanning;

public partial class Certificate
{
    public object IssuerName { get; set; }
    public System.Collections.Generic.IEnumerable<TResult> Locations { get; set; }
    public object Serial { get; set; }
    public object SubjectName { get; set; }
    public object Thumbprint { get; set; }
}
