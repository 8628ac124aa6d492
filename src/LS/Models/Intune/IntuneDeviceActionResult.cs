using System;

namespace LS.Models.Intune
{
    /// <summary>A remote action Intune ran on a device and how it went (tblIntuneDeviceActionResult).</summary>
    public class IntuneDeviceActionResult
    {
        public int IntuneDeviceId { get; set; }
        public string ActionName { get; set; }
        public string ActionState { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? LastUpdatedDateTime { get; set; }
    }
}
