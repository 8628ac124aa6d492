using System.Collections.Generic;

namespace LS.Models.Assets.Hardware
{
    /// <summary>The settings of one section (subdet) of a hardware tab: its title and how some of its columns show.</summary>
    public class HardwarePageSettings
    {
        public string SubDet { get; set; }
        public string Title { get; set; }
        public List<HardwareFieldSettings> FieldSettings { get; set; }
    }
}
