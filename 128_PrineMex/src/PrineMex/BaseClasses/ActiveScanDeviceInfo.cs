/*
 * A scan entry for a device that is queued by IP address, not by name, under the AD probe method.
 */
using PrineMex.BaseClasses;
using System;
using Miletra.Scanning;
using PrineMex.Logging;

namespace PrineMex.BaseClasses
{
  //Class that stores information about device scans
  public class ActiveScanDeviceInfo : ActiveScanInfo
  {
    private string _ip;

    public string IP
    {
      get
      {
        return _ip;
      }
      set
      {
        _ip = value;
      }
    }

    /// <summary>
    /// A blank or whitespace IP queues nothing. The scan description joins the OU and the IP with a
    /// space.
    /// </summary>
    public override void AddToScanQueue(DateTime currentDbDateTime, IAssetFactory assetFactory)
    {
      if (string.IsNullOrWhiteSpace(IP))
        return;

      Logger.LogSection(LogSection.ActiveDirectory, LogLevel.InformationalDebugging, "Adding device " + IP + " to scan queue");
      AssetRescanService.QueueIpScan(IP, PrineMex.Utilities.BaseClasses.ScanMethod.AD_Probe, OU + " " + IP, false, true, false);
    }
  }
}
