/*
 * Active clients widget: it reads htblusers rows that have a domain, skipping users of active
 * agents and NT AUTHORITY\SYSTEM. It then reads the application-wide running sessions under their
 * lock and keeps one session per domain and user name. Each kept session is matched to a user row,
 * ignoring case and diacritics, and the matched rows go into ActiveClients sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Models;
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;
using System.Data;
using System.Text;
using System.Globalization;

public partial class Widgets_ActiveClients : BaseControl
{
    public DataTable ActiveClients;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckAgentRedirect();

        var sessions = new Dictionary<string, WebUser>();

        var dt = DB.ExecuteDataset(@"SELECT DISTINCT name, username, userdomain, userid, img FROM htblusers AS u 
                                                WHERE userdomain IS NOT NULL AND userdomain <> '' AND (userid NOT IN (SELECT userid FROM htblagents WHERE active = 1)) AND 
                                                (name <> 'NT AUTHORITY\SYSTEM')");

        foreach (DataRow row in dt.Rows) {
            // Names are stripped of accents here so they can be compared with stripped session
            // names; for example, José becomes Jose.
            row["username"] = RemoveDiacritics(row["username"].ToString());
        }


        // Iteration over the shared dictionary is serialized with any other code that locks the
        // same object.
        lock (Application["lock_runningSessions"])
        {
            foreach (var session in (Dictionary<string, WebUser>)Application["runningSessions"])
            {
                // exists stays true only when no earlier session has the same domain and user
                // name, so the first such session is kept.
                var exists = true;
                foreach (var session2 in sessions) {
                    if (session2.Value.UserDomain.ToLowerInvariant() == session.Value.UserDomain.ToLowerInvariant() && RemoveDiacritics(session2.Value.UserName).ToLowerInvariant() == RemoveDiacritics(session.Value.UserName).ToLowerInvariant()) {
                        exists = false;
                        break;
                    }
                }
                if(exists) sessions.Add(session.Key, session.Value);
            }
        }

        // Clone copies only the columns, giving an empty table to fill.
        ActiveClients = dt.Clone();

        foreach(var session in sessions) {
            var userName = RemoveDiacritics(session.Value.UserName).ToLowerInvariant();
            var userDomain = RemoveDiacritics(session.Value.UserDomain).ToLowerInvariant();

            var user = dt.AsEnumerable().Where(x => x["username"].ToString().ToLowerInvariant() == userName && x["userdomain"].ToString().ToLowerInvariant() == userDomain);
            // The second test stops one user row from being added twice when two kept sessions
            // still map to the same user.
            if (user.Any() && !ActiveClients.AsEnumerable().Any(x => x["username"].ToString().ToLowerInvariant() == userName &&
                x["userdomain"].ToString().ToLowerInvariant() == userDomain)) {
                ActiveClients.Rows.Add(user.CopyToDataTable().Rows[0].ItemArray);

            }
        }

        var dv = ActiveClients.DefaultView;
        dv.Sort = "name ASC";
        ActiveClients = dv.ToTable();

    }

    /// <summary>
    /// Decomposes the text to FormD, drops non-spacing marks and recomposes it to FormC; null or
    /// empty input gives an empty string.
    /// </summary>
    public static string RemoveDiacritics(string text)
    {
        if (string.IsNullOrEmpty(text))
            return "";
        string normalizedString = text.Normalize(NormalizationForm.FormD);
        StringBuilder stringBuilder = new StringBuilder();

        for (int i = 0; i < normalizedString.Length; i++)
        {
            char c = normalizedString[i];
            if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                stringBuilder.Append(c);
        }

        return stringBuilder.ToString().Normalize(NormalizationForm.FormC);
    }
}
