using System.Collections.Generic;

namespace LS.Models
{
    /// <summary>A web console role (tsysroles) with the Windows groups and users that hold it (tsysRoleMembers).</summary>
    public class WebRole
    {
        public int RoleID { get; set; }
        public string Name { get; set; }
        public List<string> Members { get; set; } = new List<string>();
    }
}
