// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Office365;

public partial interface IOffice365Manager
{
}

public partial interface IOffice365V2Manager
{
}

public partial interface IOffice365V2ScanningManager
{
}
