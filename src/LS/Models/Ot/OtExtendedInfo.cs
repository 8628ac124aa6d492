namespace LS.Models.Ot
{
    /// <summary>One name and value an OT scan read from a module beyond its fixed fields (tblOTModuleExtendedInformation).</summary>
    public class OtExtendedInfo
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
