namespace LS.Models.Iomt
{
    /// <summary>One piece of information the passive scan read from a medical device (tblIomtDeviceExtendedInformation).</summary>
    public class IomtField
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Icon { get; set; }
    }
}
