namespace LS.Enums
{
    /// <summary>Help pages a "?" icon opens (rel="hpt||N"), as the server options page names them.</summary>
    public enum HelpPage { OpenWarrantyManagement }
}
