// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Office365;

public partial class Office365Manager : PrineMex.IBL.Office365.IOffice365Manager
{
}

public partial class Office365V2Manager : PrineMex.IBL.Office365.IOffice365V2Manager
{
}

public partial class Office365V2ScanningManager : PrineMex.IBL.Office365.IOffice365V2ScanningManager
{
}
