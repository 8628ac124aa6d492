using PrineMex;
using PrineMex.LECServiceAgent.BL.Jobs;
using Xunit;

namespace PrineMex.Tests;

/// <summary>
/// The lspush fallback jobs (GetScanFallBackFileJob, LsFallBackJob) on the service's own DI wiring. A computer enters the fallback
/// list when its WMI scan finds RPC unavailable and the service pushes lspush to it through the target's task scheduler
/// (ComputerScanner.RunFallbackScanning/RunLsPushDeployment: impersonation and remote task scheduling, Windows only), so the test puts
/// the computers there as that step does and runs the jobs the start adds.
/// </summary>
[Collection("PrineMex in-process")]
public class FallbackJobsTests
{
    public FallbackJobsTests() { Assert.NotNull(SavePipelineTests.Wiring); SavePipelineTests.Use("miletra_test_inprocess"); }

    [Fact]
    public void A_pushed_computers_scan_file_is_fetched_into_the_import_folder_and_a_fallback_without_a_scan_is_given_up_after_20_minutes()
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        var fallbacks = DiContainer.GetInstance<PrineMex.IBL.Credentials.ILsFallBackListManager>();
        var processTable = DiContainer.GetInstance<IProcessTableManager>().ProcessTable;
        var now = DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>().GetDatabaseDateTime();
        void Pushed(string name, string ip, int minutesAgo)
        {
            var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
            (asset.AssetName, asset.AssetUnique, asset.IpAddress, asset.ScanReference, asset.FirstScan) = (name, $@"WORKGROUP\{name}\", ip, name + "-scan", false);
            fallbacks.LsFallBackProcessList[asset.AssetUnique.ToLower()] = new PrineMex.IBL.FallBackClass(now.AddMinutes(-minutesAgo), asset, false);
            processTable[asset.ScanReference] = (name, asset.IpAddress);
        }
        Pushed("FB01", "127.0.0.2", 21);
        Pushed("FB02", "127.0.0.1", 2);
        // the target's admin share \\127.0.0.1\C$\Windows\LSDeployment\ is, off Windows, a folder of that name in the working directory
        var share = Path.Combine(Environment.CurrentDirectory, @"\\127.0.0.1\C$\Windows\LSDeployment\");
        Directory.CreateDirectory(share);
        File.WriteAllText(Path.Combine(share, "FB02.ls.txt"), "scan");
        Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "import"));
        try
        {
            DiContainer.GetInstance<GetScanFallBackFileJob>().Execute(new());
            Assert.Equal("scan", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "import", "FB02.ls.txt")));
            Assert.Empty(Directory.GetFiles(share));
            // FB01's share cannot be reached (no such folder): its file is not fetched, the pass tries it again
            Assert.Equal((false, true), (fallbacks.LsFallBackProcessList[@"workgroup\fb01\"].Import, fallbacks.LsFallBackProcessList[@"workgroup\fb02\"].Import));

            // the fallback pushed 21 minutes ago brought no scan: it leaves the fallback list and the process table, the newer one stays
            DiContainer.GetInstance<LsFallBackJob>().Execute(new());
            Assert.Equal([@"workgroup\fb02\"], fallbacks.LsFallBackProcessList.Keys);
            Assert.False(processTable.ContainsKey("FB01-scan"));
            Assert.True(processTable.ContainsKey("FB02-scan"));
        }
        finally
        {
            Directory.Delete(share, true);
            File.Delete(Path.Combine(AppContext.BaseDirectory, "import", "FB02.ls.txt"));
            fallbacks.LsFallBackProcessList.Clear();
            processTable.Remove("FB02-scan");
        }
    }
}
