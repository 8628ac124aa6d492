namespace LS.Models.Assets.Hardware
{
    /// <summary>How a column of a hardware section shows: under another name, with a tooltip.</summary>
    public class HardwareFieldSettings
    {
        public string Field { get; set; }
        public string AlternateName { get; set; }
        public string Tooltip { get; set; }
    }
}
