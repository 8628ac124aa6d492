using System;
using System.Collections.Generic;
using System.Data;
using LS.Models;

namespace LS.Controllers
{
    public static class WebroleController
    {
        /// <summary>The roles by id, ordered by name, each with its members.</summary>
        public static Dictionary<int, WebRole> GetCachedWebRoles()
        {
            var roles = new Dictionary<int, WebRole>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT roleid, name FROM tsysroles ORDER BY name").Rows)
                roles[Convert.ToInt32(r["roleid"])] = new WebRole { RoleID = Convert.ToInt32(r["roleid"]), Name = Convert.ToString(r["name"]) };
            foreach (DataRow r in DB.ExecuteDataset("SELECT RoleID, Member FROM tsysRoleMembers ORDER BY Member").Rows)
                if (roles.TryGetValue(Convert.ToInt32(r["RoleID"]), out var role)) role.Members.Add(Convert.ToString(r["Member"]));
            return roles;
        }
    }
}
