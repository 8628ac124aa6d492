namespace LS.Models.ActiveDirectory
{
    /// <summary>An Active Directory group (tblADObjects + tblADGroups).</summary>
    public class AdGroup
    {
        public int AdObjectId;
        public string Name;
        public string Description;
        public string Type;
    }
}
