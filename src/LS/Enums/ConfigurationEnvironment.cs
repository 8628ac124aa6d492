namespace LS.Enums
{
    /// <summary>The cloud environment the installation links with (Firstrun/Default.aspx picks the cloud host name by it).</summary>
    public enum ConfigurationEnvironment
    {
        Production,
        Staging,
    }
}
