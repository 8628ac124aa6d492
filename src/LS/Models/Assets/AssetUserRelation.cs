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
    }
}
