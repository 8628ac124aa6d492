using System.Data;
using LS.DAL;
using LS.Models.AzureAd;

namespace LS.Controllers
{
    public class AzureAdController
    {
        private readonly AzureAdRepository _repository;

        public AzureAdController(AzureAdRepository repository) => _repository = repository;

        /// <summary>The Entra ID user with UPN <paramref name="upn"/> and its subordinates; a user with no data (and no subordinates)
        /// when none was scanned.</summary>
        public AzureAdUser GetAzureAdUserByUpn(string upn)
        {
            var user = new AzureAdUser { UserPrincipalName = upn };
            var rows = _repository.GetUserByUpn(upn);
            if (rows.Rows.Count == 0) return user;
            user.Id = rows.Rows[0]["Id"].ToString();
            user.DisplayName = rows.Rows[0]["DisplayName"] as string;
            foreach (DataRow r in _repository.GetSubordinates(user.Id).Rows)
                user.Subordinates.Add(new AzureAdUser { Id = r["Id"].ToString(), DisplayName = r["DisplayName"] as string, UserPrincipalName = r["UserPrincipalName"] as string });
            return user;
        }
    }
}
