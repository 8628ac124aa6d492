using System.Collections.Generic;

namespace LS.Models.Assets.Hardware
{
    /// <summary>The settings of one section group of a hardware tab (maindet): those of its sections (subdet).</summary>
    public class HardwareSettings
    {
        public string MainDet { get; set; }
        public List<HardwarePageSettings> SubDetSettings { get; set; } = new List<HardwarePageSettings>();
    }
}
