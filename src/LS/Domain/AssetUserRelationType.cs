namespace LS.Domain
{
    /// <summary>What an asset's user relation points at: a domain user, an OU, an AD group, a console (helpdesk) user or an Azure AD user.</summary>
    public enum AssetUserRelationType { LocalAdUser = 1, OrganizationUnit = 2, AdGroup = 3, InLs = 4, AzureAdUser = 5 }
}
