namespace LS.Models.ActiveDirectory
{
    /// <summary>One more value of a multi-valued Active Directory attribute (tblADUserProperties); TypeId is an <see cref="LS.Enums.AdPropertyType"/>.</summary>
    public class AdProperty
    {
        public int TypeId;
        public string Value;
    }
}
