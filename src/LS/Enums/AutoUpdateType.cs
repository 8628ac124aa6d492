namespace LS.Enums
{
    /// <summary>tsysAutoUpdateConfig.AutoUpdateType, as the AutoUpdate program reads it (134 Domain AutoUpdateType).</summary>
    public enum AutoUpdateType { Off = 0, OneTime = 1, Repeated = 2 }
}
