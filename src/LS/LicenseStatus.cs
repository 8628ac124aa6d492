namespace LS
{
    /// <summary>The licence's state. The pages name the same states twice (the licence overview: Valid, Unknown for no key,
    /// UnAuthorized for a key that is not accepted, Expired, Banned for a cancelled order).</summary>
    public enum LicenseStatus
    {
        Ok = 0, NoKey = 1, InvalidKey = 2, ExpiredKey = 3, Banned = 4,
        Valid = Ok, ValidKey = Ok, Licensed = Ok, Unknown = NoKey, Missing = NoKey, UnAuthorized = InvalidKey, Unauthorized = InvalidKey,
        Expired = ExpiredKey, Blacklisted = Banned,
    }
}
