// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Aix;

public partial interface IAixVitalProductDataRepository
{
}

public partial interface IAMQDefinitionRepository
{
}

public partial interface IWebTabRepository
{
}

public partial interface IWebUserRepository
{
}
