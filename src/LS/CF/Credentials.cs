// The credentials page (Scanning/Credentials/Default.aspx): the "add credentials here" banner while none is stored, and whether the
// installation migrates to Network Discovery (the page then disables its buttons).
using System;

namespace LS.CF
{
    public static class Credentials
    {
        public static void Load(ref bool showAddCredentialsBanner, ref bool migrateToNetworkDiscovery)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.Manage_Scanning);
            showAddCredentialsBanner = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysCredentials")) == 0;
            migrateToNetworkDiscovery = !(DB.ExecuteScalar("SELECT MigrateToNetworkDiscovery FROM tsysconfig") is DBNull);
        }
    }
}
