namespace LS.Models.Assets
{
    /// <summary>A kind of relation an asset can have (tsysAssetRelationTypes).</summary>
    public class AssetRelationType
    {
        public int RelationTypeId;
        public string Name;
        public bool IsUserRelation;
        public string RelationTypeIcon16;
    }
}
