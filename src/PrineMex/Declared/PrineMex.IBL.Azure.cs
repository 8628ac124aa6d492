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

public partial interface IPInterval
{
    PrineMex.IBL.Azure.IPInterval Parse(string target);
}

public partial interface ISccmScanningManager
{
}
