using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Azure;

/// <summary>tblAzureNetworkInterface: the Azure network interfaces, linked to their resource group and virtual machine; an interface
/// outlives both (unlinked, its link is emptied).</summary>
public partial class AzureNetworkInterfaceRepository
{
    private readonly PrineMex.DL.Toolkit.DbContextFactory dbContextFactory;

    public AzureNetworkInterfaceRepository(PrineMex.DL.Toolkit.DbContextFactory arg0)
    {
        dbContextFactory = arg0;
    }

    public void UnlinkVirtualMachineInterfaces(IEnumerable<int> arg0) => Unlink("AzureVirtualMachineId", arg0.ToList());

    public void UnlinkResourceGroupInterfaces(IEnumerable<int> arg0) => Unlink("AzureResourceGroupId", arg0.ToList());

    private void Unlink(string column, List<int> ids)
    {
        if (ids.Count == 0) return;
        using var context = dbContextFactory.Create();
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(context);
        db.ExecuteNonQuery(conn, $"UPDATE tblAzureNetworkInterface SET {column} = NULL WHERE {column} IN (" + string.Join(",", ids.Select((_, i) => "@Id" + i)) + ")",
            ids.Select((id, i) => db.NewDBParameter("@Id" + i, id)).ToArray());
    }
}
