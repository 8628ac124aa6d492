using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>SVC-6: the Windows hardware tab's other sections (shares with their permissions, boot configuration, mapped drives, IE add-ons,
/// TPM, BitLocker volumes, volumes, USB devices, performance information, reliability records), over rows in the values the scan of the stand-in computer
/// WINLAB06 saves (PrineMex WindowsOtherSectionsTests), on a database of their own.</summary>
public class AssetHardwareWindowsOtherFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_wtb_webconsole", true);

    public AssetHardwareWindowsOtherFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen) VALUES (61, 'WINLAB06', 'WINLAB06', -1, NOW());" +
                 "INSERT INTO tblSharesUni (ShareUniqueID, Caption, Name, Path, Type, Hash) VALUES (1, 'Lab data', 'LabData', 'D:\\\\LabData', 0, 'h1'), (2, 'Remote Admin', 'ADMIN$', 'C:\\\\Windows', 2147483651, 'h2');" +
                 "INSERT INTO tblShares (ShareID, AssetID, ShareUniqueID, Lastchanged) VALUES (1, 61, 1, NOW()), (2, 61, 2, NOW());" +
                 "INSERT INTO tblSharePermissions (ShareID, Trustee, ReadAccess, WriteAccess, FullAccess, DenyAccess) VALUES (1, 'WINLAB06\\\\labadmin', 1, 1, 1, 0), (1, '\\\\Everyone', 1, 0, 0, 0);" +
                 "INSERT INTO tblBootConfigurationUni (BootConfigurationUniID, BootDirectory, Caption, ConfigurationPath, ScratchDirectory, TempDirectory, Hash) VALUES " +
                 "(1, 'C:\\\\Windows', '\\\\Device\\\\Harddisk0\\\\Partition1', 'C:\\\\Windows', 'C:\\\\Temp', 'C:\\\\Temp', 'h');" +
                 "INSERT INTO tblBootConfiguration (AssetID, BootConfigurationUniID, Lastchanged) VALUES (61, 1, NOW());" +
                 "INSERT INTO tblmappeddrives (AssetID, Driveletter, Username, RemotePath) VALUES (61, 'Z:', 'WINLAB06\\\\labuser', '\\\\\\\\labsrv\\\\home');" +
                 "INSERT INTO tblIEActiveX (AssetID, Control, Codebase, INF, OSD) VALUES (61, '{D27CDB6E-AE6D-11CF-96B8-444553540000}', 'http://127.0.0.1/lab/player.cab', 'labplayer.inf', '');" +
                 "INSERT INTO tblIEBars (AssetID, Control) VALUES (61, '{C4EE31F3-4768-11D2-BE5C-00A0C9A83DA1}');" +
                 "INSERT INTO tblIEBHO (AssetID, Control) VALUES (61, '{1FD49718-1D00-4B19-AF5F-070AF6D5D54C}');" +
                 "INSERT INTO tblIEExtensions (AssetID, Control, Buttontext, CLSID, Exec, Menutext) VALUES (61, '{2670000A-7350-4F3C-8081-5663EE0C6C49}', 'Lab Notes', '{1FBA04EE-3024-11D2-8F1F-0000F87ABD16}', 'labnotes.exe', '');" +
                 "INSERT INTO tblTpm (AssetID, IsActivated_InitialValue, IsEnabled_InitialValue, IsOwned_InitialValue, ManufacturerId, ManufacturerIdTxt, SpecVersion) VALUES (61, 1, 1, 1, 1229346816, 'IFX', '2.0, 0, 1.38');" +
                 "INSERT INTO tblEncryptableVolume (AssetID, DriveLetter, ProtectionStatus, Lastchanged) VALUES (61, 'C:', 1, NOW()), (61, 'D:', 0, NOW());" +
                 "INSERT INTO tblVolume (AssetID, Name, DriveLetter, Label, FileSystem, Capacity, FreeSpace) VALUES (61, 'D:\\\\', 'D:', 'Lab data', 'NTFS', 511101108224, 409600000000);" +
                 "INSERT INTO tblUSBDevices (AssetID, Name, Manufacturer, DeviceID) VALUES (61, 'USB Receiver', 'Logitech', '5&2A3B4C5D&0&2');" +
                 "INSERT INTO tblWinSAT (AssetID, CPUScore, D3DScore, DiskScore, GraphicsScore, MemoryScore, WinSPRLevel, WinSATAssessmentState, TimeTaken) VALUES (61, 8.2, 9.9, 8.1, 7.4, 8.2, 7.4, 1, 'MostRecentAssessment');" +
                 "INSERT INTO tblReliabilityRecordUni (ReliabilityRecordUniId, EventIdentifier, ProductName, SourceName, Hash) VALUES (1, 19, 'Lab tools 2.1', 'MsiInstaller', 'h');" +
                 "INSERT INTO tblReliabilityRecord (AssetId, ReliabilityRecordUniId, Message, `User`, TimeGenerated) VALUES (61, 1, 'Installed Lab tools', 'WINLAB06\\\\labadmin', '2024-03-01 10:00:00')");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class AssetHardwareWindowsOtherTests(AssetHardwareWindowsOtherFixture fx) : IClassFixture<AssetHardwareWindowsOtherFixture>
{
    private static string Text(string html) => Regex.Replace(System.Net.WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " ")), @"\s+", " ");

    [Fact]
    public async Task WindowsHardwareTabShowsTheOtherSectionsTheScanSaved()
    {
        using var admin = await fx.Admin();
        foreach (var (query, shown) in new[]
                 {
                     // a share's permissions in its row (read/write/full/deny as yes/no images)
                     ("maindet=windows&cfgname=shares&subdet=shares",
                      "Caption Name Path Type Remote Admin ADMIN$ C:\\Windows 2147483651 Lab data Trustee Read Write Full access Deny WINLAB06\\labadmin \\Everyone LabData D:\\LabData 0"),
                     ("maindet=windows&cfgname=BOOTCONFIG&subdet=Boot&long=1", "BootDirectory: C:\\Windows Caption: \\Device\\Harddisk0\\Partition1 ConfigurationPath: C:\\Windows ScratchDirectory: C:\\Temp"),
                     ("maindet=windows&cfgname=mappeddrives&subdet=mappeddrives", "Driveletter RemotePath Username Z: \\\\labsrv\\home WINLAB06\\labuser"),
                     ("maindet=windows&cfgname=ENCRYPTABLEVOLUME&subdet=encryptablevolumes&partdet=bitlocker", "DriveLetter ProtectionStatus C: 1 D: 0"),
                     ("maindet=windows&cfgname=WINSAT&subdet=Performanceinfo&long=1", "Processor: Calculations per second 8.2 Memory (RAM): Memory operations per second 8.2 " +
                      "Graphics: Desktop performance for Windows Aero 7.4 Gaming graphics: 3D business and gaming graphics performance 9.9 Primary hard disk: Disk data transfer rate 8.1 7.4"),
                     ("maindet=ie&cfgname=IEActiveX&subdet=activex", "{D27CDB6E-AE6D-11CF-96B8-444553540000} http://127.0.0.1/lab/player.cab labplayer.inf"),
                     ("maindet=ie&cfgname=IEBARS&subdet=bars", "Control {C4EE31F3-4768-11D2-BE5C-00A0C9A83DA1}"),
                     ("maindet=ie&cfgname=IEbho&subdet=bho", "Control {1FD49718-1D00-4B19-AF5F-070AF6D5D54C}"),
                     ("maindet=ie&cfgname=IEEXT&subdet=ieextensions", "{2670000A-7350-4F3C-8081-5663EE0C6C49} Lab Notes {1FBA04EE-3024-11D2-8F1F-0000F87ABD16} labnotes.exe"),
                     ("maindet=hardware&cfgname=TPM&subdet=tpm", "True True True 1229346816 IFX"),
                     ("maindet=hardware&cfgname=USBDevices&subdet=USBDevices", "Name Manufacturer DeviceID USB Receiver Logitech 5&2A3B4C5D&0&2"),
                     ("maindet=disk&cfgname=Volume&subdet=Volume", "D:\\ D: Lab data NTFS 511101108224 409600000000"),
                     ("maindet=windows&cfgname=reliabilityrecords&subdet=reliabilityrecords",
                      "Source Product Event ID Message User Time generated MsiInstaller Lab tools 2.1 19 Installed Lab tools WINLAB06\\labadmin"),
                 })
        {
            var response = await admin.GetAsync(fx.Site.Url($"hardware.aspx?AssetID=61&{query}"));
            Assert.Equal(200, (int)response.StatusCode);
            Assert.Contains(shown, Text(await response.Content.ReadAsStringAsync()));
        }
    }
}
