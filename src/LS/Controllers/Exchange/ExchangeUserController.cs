using System;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models.Exchange;

namespace LS.Controllers.Exchange
{
    public class ExchangeUserController
    {
        private readonly ExchangeUserRepository _repository;
        private readonly ExchangeServerController _serverController;

        public ExchangeUserController(ExchangeUserRepository repository, ExchangeServerController serverController)
        {
            _repository = repository;
            _serverController = serverController;
        }

        /// <summary>The Exchange user <paramref name="userId"/> with its server, licences, mailboxes and groups; null when there is none.</summary>
        public ExchangeUser GetExchangeUser(int userId)
        {
            var rows = _repository.GetUser(userId);
            if (rows.Rows.Count == 0) return null;
            var r = rows.Rows[0];
            var user = new ExchangeUser
            {
                UserId = userId, ServerId = Convert.ToInt32(r["ServerId"]), Domain = r["Domain"] as string, DisplayName = r["DisplayName"] as string,
                UserPrincipalName = r["UserPrincipalName"] as string, WindowsEmailAddress = r["WindowsEmailAddress"] as string, AccountDisabled = Bool(r["AccountDisabled"]),
            };
            user.Server = _serverController.GetServer(user.ServerId);
            foreach (DataRow l in _repository.GetLicenses(userId).Rows)
                user.Licenses.Add(new ExchangeLicense { LicenseId = Convert.ToInt32(l["LicenseId"]), LicenseName = l["LicenseName"] as string });
            foreach (DataRow m in _repository.GetMailboxes(userId).Rows)
                user.Mailboxes.Add(new ExchangeMailbox
                {
                    DisplayName = m["DisplayName"] as string, Alias = m["Alias"] as string, RecipientType = m["RecipientType"] as string,
                    RecipientTypeDetails = m["RecipientTypeDetails"] as string, IsMailboxEnabled = Bool(m["IsMailboxEnabled"]), ActiveSyncEnabled = Bool(m["ActiveSyncEnabled"]),
                    OWAEnabled = Bool(m["OWAEnabled"]), UMEnabled = Bool(m["UMEnabled"]), WhenMailboxCreated = m["WhenMailboxCreated"] as DateTime?,
                    Addresses = (m["Addresses"] as string ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToList(),
                });
            foreach (DataRow g in _repository.GetGroups(userId).Rows)
                user.Groups.Add(new ExchangeGroup
                {
                    GroupId = Convert.ToInt32(g["GroupId"]), Name = g["Name"] as string, DisplayName = g["DisplayName"] as string,
                    DistinguishedName = g["DistinguishedName"] as string, GroupType = g["GroupType"] as string, OrganizationalUnit = g["OrganizationalUnit"] as string,
                    RecipientTypeDetails = g["RecipientTypeDetails"] as string, IsDirSynced = Bool(g["IsDirSynced"]),
                    WhenCreatedUTC = g["WhenCreatedUTC"] as DateTime?, WhenChangedUTC = g["WhenChangedUTC"] as DateTime?,
                });
            return user;
        }

        private static bool? Bool(object value) => value == DBNull.Value ? (bool?)null : Convert.ToBoolean(value);
    }
}
