namespace PrineMex.Utilities;

public static partial class Utils
{
    /// <summary>The build number as tblAssets.BuildNumber keeps it (the update revision, e.g. 3803): the last dotted part of a full
    /// build ("10.0.19045.3803"), its digits only; null stays null.</summary>
    public static string CleanBuildNumber(object osBuild)
    {
        var build = osBuild?.ToString()?.Trim();
        if (string.IsNullOrEmpty(build))
            return build;
        return new string(build.Substring(build.LastIndexOf('.') + 1).Where(char.IsDigit).ToArray());
    }
}
