// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Scanning;

public partial interface IAwsScanningRegionRepository
{
}

public partial interface IAzureAdScanningTargetRepository
{
}

public partial interface IAzureScanningTargetRepository
{
}

public partial interface IIntuneScanningTargetRepository
{
}

public partial interface IIntuneV2ScanningTargetRepository
{
}

public partial interface IOffice365ScanningTargetRepository
{
}

public partial interface IOffice365V2ScanningTargetRepository
{
}

public partial interface ISccmScanningTargetRepository
{
}
