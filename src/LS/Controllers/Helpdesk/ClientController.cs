// Helpdesk users (htblusers) by id.
using System;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class ClientController
    {
        /// <summary>The user with this id; null when there is none.</summary>
        /// <summary>All helpdesk users (userid → user), as the website cache page lists them.</summary>
        public static System.Collections.Generic.Dictionary<int, Client> GetClonedCachedClients()
        {
            var clients = new System.Collections.Generic.Dictionary<int, Client>();
            foreach (System.Data.DataRow r in DB.ExecuteDataset("SELECT userid FROM htblusers ORDER BY userid").Rows)
                clients[Convert.ToInt32(r["userid"])] = GetCachedClient(Convert.ToInt32(r["userid"]));
            return clients;
        }

        public static Client GetCachedClient(int clientId)
        {
            var rows = DB.ExecuteDataset("SELECT userid, username, userdomain, name, email, telephone, mobile, fax, department, company, address, info, picture FROM htblusers WHERE userid = @userId", DB.NewDBParameter("@userId", clientId)).Rows;
            if (rows.Count == 0) return null;
            var r = rows[0];
            var username = r["username"] as string ?? "";
            string Text(string column) => r[column] as string ?? "";
            return new Client
            {
                ClientID = clientId, Username = username, Userdomain = r["userdomain"] as string ?? "", Name = Text("name").Length > 0 ? Text("name") : username,
                Email = Text("email"), Telephone = Text("telephone"), Mobile = Text("mobile"), Fax = Text("fax"), Department = Text("department"),
                Company = Text("company"), Address = Text("address"), Info = Text("info"), Image = Text("picture"),
            };
        }
    }
}
