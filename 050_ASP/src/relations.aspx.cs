/*
 * Gathers data for a user's asset relations page: it resolves the Active Directory user from
 * query-string identifiers, takes that user's OU and group object ids, and fetches asset-user
 * relations when enough identifiers exist. With edit=1, a stricter permission is checked and
 * relation types are loaded for editing.
 */
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.ActiveDirectory;
using LS.Models.Assets;
using System.Collections.Generic;
using System.Linq;
using System.Web;

public partial class User_Relations : NoViewStatePage
{
    #region Properties

    public bool Editing;
    public string Username;
    public string Userdomain;
    public string Email;
    public string Upn;
    public string Ou;
    public List<int> AdObjectIds;
    public AdUser AdUser;

    #endregion

    #region Collections

    public List<AssetUserRelation> AssetUserRelations = new List<AssetUserRelation>();
    public List<AssetRelationType> RelationTypes = new List<AssetRelationType>();

    #endregion

    #region Methods

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.ReadOnlyAccess);
        var assetRelationController = new AssetRelationController(new AssetRelationRepository());
        var adController = new ActiveDirectoryController(new ActiveDirectoryRepository());

        Username = Request["Username"];
        Userdomain = Request["Userdomain"];
        Email = Request["Email"];
        Upn = Request["Upn"];
        AdUser = adController.GetAdUser(Userdomain, Username, Email, Upn);
        if (AdUser != null)
        {
            Ou = AdUser.Ou;
            // When no AD user is found, Ou and AdObjectIds stay null and are passed that way to
            // the relation lookup.
            AdObjectIds = AdUser.AdGroups.Select(x => x.AdObjectId).ToList();
        }

        // A lookup needs username and domain together, a UPN, or an OU; the OU is only set when
        // the AD user was found.
        if ((!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Userdomain)) ||
            !string.IsNullOrEmpty(Upn) ||
            !string.IsNullOrEmpty(Ou))
        {
            // A UPN from the request wins; the AD user's UPN is used only when the request gave
            // none.
            AssetUserRelations = assetRelationController.GetAssetUserRelations(Username, Userdomain, Ou, AdObjectIds,
                AdUser != null && string.IsNullOrEmpty(Upn) ? AdUser.Upn : Upn);
        }

        Editing = Request["edit"] == "1";
        if (Editing)
        {
            // Editing adds this second permission check on top of the read-only check made at the
            // start.
            LS.User.Current().CheckRoleRedirect(Permission.AssetDiskEdit);
            RelationTypes = assetRelationController.GetAssetRelationTypes(RelationType.All);
        }
    }

    #endregion
}
