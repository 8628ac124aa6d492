// [SVC-7] A directory object's extra attribute values (phones, web page, extension attributes), one per attribute, in
// tblADUserProperties: by AdObjectId for the scan, by Username/Userdomain (its tblADObjects sAMAccountName/Domain) for the user page.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.BL.MacAddress;

namespace PrineMex.DL.Repositories.ActiveDirectory;

public partial class AdProperty
{
    public int AdObjectId { get; set; }
    public DateTime LastChanged { get; set; }
    public int TypeId { get; set; }
    public string Value { get; set; }
}

public partial class AdPropertyRepository
{
    public AdPropertyRepository(PrineMex.DL.Toolkit.DbContextFactory arg0) { }
}

public partial class AdPropertyManager
{
    /// <summary>The attributes kept, by directory name, with the TypeId the web console reads them under (LS.Enums.AdPropertyType).</summary>
    internal static readonly IReadOnlyDictionary<string, int> TypeIds = new[] { "telephoneNumber", "homePhone", "mobile", "ipPhone", "facsimileTelephoneNumber", "otherPager", "wWWHomePage" }
        .Select((name, i) => (name, id: i + 1)).Concat(Enumerable.Range(1, 15).Select(i => ("extensionAttribute" + i, 100 + i)))
        .ToDictionary(e => e.Item1, e => e.Item2, StringComparer.OrdinalIgnoreCase);

    public AdPropertyManager(AdPropertyRepository arg0, PrineMex.DL.Toolkit.DbContextFactory arg1) { }

    /// <summary>The kept attributes the entry holds, the first value of each.</summary>
    public List<AdProperty> GetProperties(System.DirectoryServices.PropertyCollection properties) =>
        TypeIds.Where(t => properties.Contains(t.Key) && properties[t.Key].Count > 0 && !string.IsNullOrWhiteSpace(properties[t.Key][0]?.ToString()))
            .Select(t => new AdProperty { TypeId = t.Value, Value = properties[t.Key][0].ToString() }).ToList();

    public List<AdProperty> GetAllByAdObjectId(int objectId, DatabaseContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        using var rows = db.ExecuteDataset(conn, "SELECT AdObjectId, TypeId, Value, LastChanged FROM tblADUserProperties WHERE AdObjectId = @id", db.NewDBParameter("@id", objectId));
        return rows.Rows.Cast<DataRow>().Select(r => new AdProperty
        {
            AdObjectId = Convert.ToInt32(r["AdObjectId"]), TypeId = Convert.ToInt32(r["TypeId"]), Value = r["Value"].ToString(),
            LastChanged = r["LastChanged"] == DBNull.Value ? default : Convert.ToDateTime(r["LastChanged"]),
        }).ToList();
    }

    public void AddAndSave(List<AdProperty> newAdProperties, DatabaseContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        foreach (var p in newAdProperties)
            db.ExecuteNonQuery(conn, "INSERT INTO tblADUserProperties (AdObjectId, Username, Userdomain, TypeId, Value, LastChanged) " +
                                     "SELECT ADObjectID, sAMAccountName, Domain, @type, @value, @changed FROM tblADObjects WHERE ADObjectID = @id",
                db.NewDBParameter("@id", p.AdObjectId), db.NewDBParameter("@type", p.TypeId), db.NewDBParameter("@value", p.Value), db.NewDBParameter("@changed", p.LastChanged));
    }

    public void UpdateAndSave(object existingAdProperty, DatabaseContext dbContext)
    {
        var p = (AdProperty)existingAdProperty;
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "UPDATE tblADUserProperties SET Value = @value, LastChanged = @changed WHERE AdObjectId = @id AND TypeId = @type",
            db.NewDBParameter("@id", p.AdObjectId), db.NewDBParameter("@type", p.TypeId), db.NewDBParameter("@value", p.Value), db.NewDBParameter("@changed", p.LastChanged));
    }

    public void RemoveAndSave(object propertiesNoLongerExist, DatabaseContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        foreach (var p in (IEnumerable<AdProperty>)propertiesNoLongerExist)
            db.ExecuteNonQuery(conn, "DELETE FROM tblADUserProperties WHERE AdObjectId = @id AND TypeId = @type", db.NewDBParameter("@id", p.AdObjectId), db.NewDBParameter("@type", p.TypeId));
    }
}
