// This server's Entra ID scanning targets (tsysAzureAdScanningTargets, beside their tsysAzureAdScanningTargetCredentials): the cleanup
// waits while one is being scanned
namespace PrineMex.Domain.Helper;

public partial class AzureAdScanningTargetCache : ScanningTargetCache<PrineMex.Domain.Helper.AzureAdScanningTarget>
{
    public AzureAdScanningTargetCache(PrineMex.IDL.Scanning.IAzureAdScanningTargetRepository arg0, Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.Config.ScanConfiguration arg2) : base("tsysAzureAdScanningTargets", r => new PrineMex.Domain.Helper.AzureAdScanningTarget
    {
        Name = PrineMex.Utilities.Utils.FixDbNull<string>(r["Name"]),
        ScanIsRunning = System.Convert.ToBoolean(r["ScanIsRunning"]),
    }, arg2) { }
}
