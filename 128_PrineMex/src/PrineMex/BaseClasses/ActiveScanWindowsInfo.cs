/*
 * A scan entry for a domain-joined Windows computer. It is queued by NetBIOS name through the
 * global scan progress, using the site id from the static service configuration.
 */
using System;
using PrineMex.Domain.Enums;
using Miletra.Scanning;
using PrineMex.Logging;

namespace PrineMex.BaseClasses
{
  // class that stores information about Windows scans
  public class ActiveScanWindowsInfo : ActiveScanInfo
  {
    private string _netbiosname;
    private string _domain;
    private string _fqdn;

    public string Netbiosname
    {
      get
      {
        return _netbiosname;
      }
      set
      {
        _netbiosname = value;
      }
    }

    public string Domain
    {
      get
      {
        return _domain;
      }
      set
      {
        _domain = value;
      }
    }

    public string FQDN
    {
      get
      {
        return _fqdn;
      }
      set
      {
        _fqdn = value;
      }
    }

    /// <summary>
    /// A blank NetBIOS name queues nothing. Otherwise the method builds an asset from the factory,
    /// marks it part of a domain and found by the AD probe, and sets LoggedOn to the database time
    /// passed in. ServiceStart.ScanConfig and ScanProgress must already be set.
    /// </summary>
    public override void AddToScanQueue(DateTime currentDbDateTime, IAssetFactory assetFactory)
    {
      if (string.IsNullOrWhiteSpace(this.Netbiosname))
        return;

      var scanningAsset = assetFactory.Create();

      scanningAsset.AssetName = Netbiosname;
      scanningAsset.Domain = Domain;
      scanningAsset.FQDN = FQDN;
      scanningAsset.OU = OU;
      scanningAsset.LoggedOn = currentDbDateTime;
      scanningAsset.PartOfDomain = true;
      // The key joins domain, name and site id with backslashes; for example, domain corp, name
      // PC01 and site 3 give corp\PC01\3.
      scanningAsset.AssetUnique = $"{Domain}\\{Netbiosname}\\{ServiceStart.ScanConfig.SiteId}";
      scanningAsset.ScanMethod = PrineMex.Utilities.BaseClasses.ScanMethod.AD_Probe;
      scanningAsset.ScanMethodDescription = $"{OU} {Domain}\\{Netbiosname}";
      scanningAsset.ScannedBy = ScannedBy.AD_Probe;
      Logger.LogSection(LogSection.ActiveDirectory, LogLevel.InformationalDebugging, "Adding " + scanningAsset.AssetUnique + " to scan queue");
      ServiceStart.ScanProgress.AddComputerToQueue(scanningAsset, false);
    }
  }
}
