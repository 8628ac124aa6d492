namespace PrineMex.Domain
{
    public partial class AssetCustom
    {
        public int AssetID { get; set; }
    }
}

namespace PrineMex.DL.Repositories
{
    /// <summary>tblAssetCustom rows (the asset's model, manufacturer, serial, state …) as PrineMex.Domain.AssetCustom.</summary>
    public partial class AssetCustomRepository
    {
        public PrineMex.Domain.AssetCustom GetByAssetId(object id, Miletra.EF.Toolkit.IDbContext dbContext) =>
            PrineMex.BL.Aix.AssetManager.Row<PrineMex.Domain.AssetCustom>("tblAssetCustom", id, (PrineMex.DL.DatabaseContext)dbContext);

        /// <summary>Writes the row's properties back to the tblAssetCustom columns of their names.</summary>
        public PrineMex.Domain.AssetCustom UpdateAndSave(object assetCustom, Miletra.EF.Toolkit.IDbContext dbContext)
        {
            var row = (PrineMex.Domain.AssetCustom)assetCustom;
            var (_, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(dbContext);
            PrineMex.DL.Lec.AssetRepository.UpdateColumns(conn, "tblAssetCustom", row.AssetID, row);
            return row;
        }
    }
}
