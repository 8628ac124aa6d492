using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.Utilities
{
    public static class VersionUtils
    {
        /// <summary>
        /// Converts a version to a sortable version with 4 digits.
        /// </summary>
        /// <param name="version"></param>
        /// <returns>A sortable version. E.g: 1.0.0.0 => 1000000000000000 and 1.0.1.0 => 1000100000000000, 1.0.9999.9999 => 1000999999999999 etc. </returns>
        public static string GetVersionSortable(string version)
        {
            if (string.IsNullOrWhiteSpace(version))
            {
                return string.Empty;
            }

            var versionParts = version.Split('.');

            var sortableVersion = new System.Text.StringBuilder();
            foreach (var part in versionParts)
            {
                if (int.TryParse(part, out var partInt))
                {
                    sortableVersion.Append(partInt.ToString("D4"));
                }
                else
                {
                    throw new ArgumentException("Version part is not a number");
                }
            }
            return sortableVersion.ToString();
        }
        /// <summary>
        /// Converts versions to System.Version and compares them.
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <param name="newVersion"></param>
        /// <returns>True if newVersion is higher, false if not.</returns>
        public static Result<bool> IsNewVersionHigher(string currentVersion, string newVersion){
            bool parseSuccessOldVersion = Version.TryParse(currentVersion, out var oldIntVersion);
            bool parseSuccessNewVersion = Version.TryParse(newVersion, out var newIntVersion);
            if (!(parseSuccessOldVersion && parseSuccessNewVersion))
            {
                return Result.Fail("Comparing versions failed because of invalid version format. CurrentVersion: " + currentVersion + ", NewVersion: " + newVersion);
            }
            return Result.Ok(newIntVersion > oldIntVersion);
        }
        /// <summary>
        /// Converts versions to System.Version and compares them.
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <param name="newVersion"></param>
        /// <returns>Negative number if currentVersion is lower, positive number if currentVersion is higher, 0 if they are equal.</returns>
        public static Result<int> CompareVersions(string currentVersion, string newVersion){
            bool parseSuccessOldVersion = Version.TryParse(currentVersion, out var oldIntVersion);
            bool parseSuccessNewVersion = Version.TryParse(newVersion, out var newIntVersion);
            if (!(parseSuccessOldVersion && parseSuccessNewVersion))
            {
                return Result.Fail("Comparing versions failed because of invalid version format. CurrentVersion: " + currentVersion + ", NewVersion: " + newVersion);
            }
            return Result.Ok(oldIntVersion.CompareTo(newIntVersion));
        }
    }
}
