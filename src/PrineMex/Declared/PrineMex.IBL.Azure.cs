// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Azure;

public partial class AzureServiceAgent : PrineMex.IBL.Azure.IAzureServiceAgent
{
}

public partial interface IAwsManager
{
}

public partial interface IAzureScanningManager
{
}

public partial interface IAzureServiceAgent
{
}

public partial class IPInterval : System.Collections.Generic.IEnumerable<string>
{
    public static PrineMex.IBL.Azure.IPInterval Parse(string target) => throw new NotImplementedException();
    public System.Collections.Generic.IEnumerator<string> GetEnumerator() => throw new NotImplementedException();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}

public partial interface ISccmScanningManager
{
}
