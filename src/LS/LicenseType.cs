namespace LS
{
    /// <summary>Edition of the licence. Without a licence key the edition is NotSet.</summary>
    public enum LicenseType { NotSet = 0 }
}
