namespace LS.Enums
{
    /// <summary>Help popups a page's "?" icon opens (rel="hpt||N"); the scanning scope block uses 1 to 15.</summary>
    public enum HelpPopup { LdapConfigurations = 16 }
}
