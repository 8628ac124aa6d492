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
            var row = rows.Rows[0];
            user.DisplayName = row["DisplayName"] as string;
            user.GivenName = row["GivenName"] as string; user.Surname = row["Surname"] as string; user.Mail = row["Mail"] as string;
            user.OtherMails = row["OtherMails"] as string; user.ProxyAddresses = row["ProxyAddresses"] as string; user.ImAddresses = row["ImAddresses"] as string;
            user.StreetAddress = row["StreetAddress"] as string; user.City = row["City"] as string; user.PostalCode = row["PostalCode"] as string;
            user.State = row["State"] as string; user.Country = row["Country"] as string; user.OfficeLocation = row["OfficeLocation"] as string;
            user.BusinessPhones = row["BusinessPhones"] as string; user.MobilePhone = row["MobilePhone"] as string; user.FaxNumber = row["FaxNumber"] as string;
            user.CreatedDateTime = row["CreatedDateTime"] as System.DateTime?; user.LastChanged = row["LastChanged"] as System.DateTime?;
            foreach (DataRow g in _repository.GetGroups(user.Id).Rows)
                user.AdGroups.Add(new AzureAdGroup { AzureId = g["Id"].ToString(), DisplayName = g["DisplayName"] as string, Description = g["Description"] as string });
            foreach (DataRow r in _repository.GetSubordinates(user.Id).Rows)
                user.Subordinates.Add(new AzureAdUser { Id = r["Id"].ToString(), DisplayName = r["DisplayName"] as string, UserPrincipalName = r["UserPrincipalName"] as string });
            return user;
        }
    }
}
