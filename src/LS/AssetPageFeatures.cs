using LS.Enums;

namespace LS
{
    /// <summary>Asset page sections that a licence unlocks, by the FeatureErrorType FeatureError.aspx shows for them (the Azure virtual
    /// machine's disk section names DIAGNOSTICS).</summary>
    public enum AssetPageFeatures
    {
        DIAGNOSTICS = (int)FeatureErrorType.AzureScanning,
    }
}
