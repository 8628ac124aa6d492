namespace LS.Enums
{
    /// <summary>Edition of the site's licence (License.Edition). Without a valid licence key the edition is NotSet:
    /// IncLicense.aspx then tells every feature that asks for an edition that it is not available.</summary>
    public enum LicenseType { NotSet = 0 }
}
