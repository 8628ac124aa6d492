namespace LS.Enums
{
    /// <summary>The list the asset actions' user picker (AssetActions.aspx?action=selectuser) searches: its tabs set the
    /// form's selectedType to one of these (AD users is the default, 1).</summary>
    public enum AssetUserSearchType { Miletrausers = 1, OU = 2, AdGroup = 3, LocalUser = 4, AzureAdUser = 5 }
}
