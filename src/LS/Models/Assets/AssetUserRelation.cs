using System;

namespace LS.Models.Assets
{
    /// <summary>An asset related to a user (tblAssetUserRelations): to the user itself, its OU or one of its groups.</summary>
    public class AssetUserRelation
    {
        public int RelationId;
        public int AssetId;
        public string AssetName;
        public string RelationType;
        /// <summary>What the relation is with: "User", "OU" or "Group".</summary>
        public string RelatedTo;
        public string Comments;
        public DateTime? StartDate;
        public DateTime? EndDate;
        // the relation as the asset's relations list shows it (Asset/Relations/EditRelations.aspx)
        public AssetRelationType Type;
        public string Username, Userdomain, Upn, Ou, AdGroupName, AzureAdDisplayName;
        public int? AdObjectId;
        /// <summary>The user's display name, when the user is known from Active Directory.</summary>
        public string User;
        /// <summary>A local (not Active Directory) user of the asset.</summary>
        public bool IsLocalUser;
    }
}
