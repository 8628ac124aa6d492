using System;

namespace LS.Models.Exchange
{
    /// <summary>A mobile device that synchronises with a mailbox of a scanned Exchange server (tblExchangeActiveSyncDevice);
    /// AssetId is the device's own asset when the scan matched one.</summary>
    public class ExchangeActiveSyncDevice
    {
        public int? AssetId { get; set; }
        public string DeviceFriendlyName { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceOs { get; set; }
        public string ClientType { get; set; }
        public string DeviceAccessState { get; set; }
        public DateTime FirstSyncTime { get; set; }
        public DateTime LastSuccessSync { get; set; }
        public string Mailbox { get; set; }
        public int ServerAssetId { get; set; }
        public string ExchangeServer { get; set; }
    }
}
