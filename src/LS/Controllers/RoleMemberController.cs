namespace LS.Controllers
{
    /// <summary>The members of the web roles (tsysRoleMembers), as the helpdesk users' actions page holds it
    /// (configuration/HelpdeskUsers/HelpdeskUsersActions.aspx).</summary>
    public class RoleMemberController
    {
        private readonly DAL.RoleMemberRepository _repository;

        public RoleMemberController(DAL.RoleMemberRepository repository) => _repository = repository;
    }
}
