namespace LS.DAL
{
    /// <summary>The Windows users and groups a web role is given to (tsysRoleMembers), for RoleMemberController.</summary>
    public class RoleMemberRepository
    {
    }
}
