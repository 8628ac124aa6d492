namespace LS.Enums
{
    /// <summary>What an Azure scanning target's filter row names: everything, or one resource group.</summary>
    public enum AzureFilterType { All = 0, ResourceGroup = 1 }
}
