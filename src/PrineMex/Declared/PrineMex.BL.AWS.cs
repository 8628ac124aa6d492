// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.AWS;

public partial class AwsManager : PrineMex.IBL.Azure.IAwsManager
{
}

public partial class AwsServiceAgent : PrineMex.BL.AWS.IAwsServiceAgent
{
}

public partial interface IAwsServiceAgent
{
}
