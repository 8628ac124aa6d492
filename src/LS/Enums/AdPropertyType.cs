namespace LS.Enums
{
    /// <summary>Active Directory attributes kept as extra values per user (tblADUserProperties.TypeId), named as in the directory.</summary>
    public enum AdPropertyType
    {
        telephoneNumber = 1, homePhone = 2, mobile = 3, ipPhone = 4, facsimileTelephoneNumber = 5, otherPager = 6, wWWHomePage = 7,
        extensionAttribute1 = 101, extensionAttribute2, extensionAttribute3, extensionAttribute4, extensionAttribute5, extensionAttribute6, extensionAttribute7,
        extensionAttribute8, extensionAttribute9, extensionAttribute10, extensionAttribute11, extensionAttribute12, extensionAttribute13, extensionAttribute14, extensionAttribute15,
    }
}
