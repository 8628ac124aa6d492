namespace Miletra.GatherLogs.Enums
{
    internal enum LicenseStatus
    {
        /// <summary>The key could not be read (License.ParseKey knows no key format).</summary>
        UnreadableKey,
        ExpiredKey
    }
}
