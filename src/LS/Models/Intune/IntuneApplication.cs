namespace LS.Models.Intune
{
    /// <summary>An application Intune reports installed on a device (tblIntuneApplication, joined to its devices by
    /// tblIntuneDeviceApplication); the asset's applications page lists them.</summary>
    public class IntuneApplication
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string Version { get; set; }
        /// <summary>Null or 0 when Intune gave no size.</summary>
        public long? SizeInByte { get; set; }
    }
}
