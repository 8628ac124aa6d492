namespace LS.Enums
{
    /// <summary>Help texts a page's hover popup names by number (rel="hpt||(int)value").</summary>
    public enum HelpID { LSSiteModeRestriction }
}
