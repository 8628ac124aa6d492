// Missing product types (134): the codes stored in tsysAutoUpdateConfig.AutoUpdateType and tsysAutoUpdateFile.AutoUpdateFileType.
namespace Miletra.OnPremise.AutoUpdate.Domain;

/// <summary>tsysAutoUpdateConfig.AutoUpdateType: off, a one-time window, or a window repeated on the enabled weekdays.</summary>
public static class AutoUpdateType
{
    public const int Off = 0;
    public const int OneTime = 1;
    public const int Repeated = 2;
}

public enum AutoUpdateFileType
{
    UpdateInstallation = 1,
    Autoupdate = 2,
    NewSelfupdate = 3
}
