namespace LS
{
    public enum LicenseStatus { Ok = 0, NoKey = 1, InvalidKey = 2, ExpiredKey = 3 }
}
