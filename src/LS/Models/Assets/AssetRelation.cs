using System;

namespace LS.Models.Assets
{
    /// <summary>A relation between two assets (tblAssetRelations): the parent asset is related to the child by a relation type.</summary>
    public class AssetRelation
    {
        public int RelationId;
        public int ParentAssetId, ChildAssetId;
        public string ParentAssetName, ChildAssetName;
        /// <summary>The 16px type icons of the parent and the child asset.</summary>
        public string IconParent, IconChild;
        public AssetRelationType Type;
        public string Comments;
        public DateTime? StartDate, EndDate;
    }
}
