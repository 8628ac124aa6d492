using System.Data;

namespace LS.CF
{
    /// <summary>The relation types list (configuration/RelationalMapping/Default.aspx): every row of tsysAssetRelationTypes
    /// under the column names the page reads.</summary>
    public static class RelationalMapping
    {
        public static void Load(ref DataTable relationTypes) =>
            relationTypes = DB.ExecuteDataset("SELECT RelationTypeID, Name, ReverseName, Icon10 AS RelationTypeIcon10, Icon16 AS RelationTypeIcon16, " +
                                              "Standard, CloudId FROM tsysAssetRelationTypes ORDER BY Name");
    }
}
