namespace LS
{
    /// <summary>An asset group (tblAssetGroups) as the performance target form lists it.</summary>
    public class AssetGroup
    {
        public int AssetGroupId { get; set; }
        public string Name { get; set; }
    }
}
