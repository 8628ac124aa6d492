/*
 * Lists users who are not active agents and who appear in the application-wide running session
 * dictionary. It uses the same steps as the agent list: usernames without diacritics, one session
 * per user taken under the lock, at most one matching row per session, and a sort by name.
 */
using LS;
using LS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

public partial class Widgets_ActiveClients : BaseControl, System.Web.SessionState.IReadOnlySessionState
{
    public DataTable ActiveClients;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckAgentRedirect();

        var runningSessions = new Dictionary<string, WebUser>();
        // The candidates are users with a non-empty domain who are not active agents, excluding
        // the row named NT AUTHORITY\SYSTEM.
        var dt = DB.ExecuteDataset(@"SELECT DISTINCT name, username, userdomain, userid, img FROM htblusers AS u 
                                                WHERE userdomain IS NOT NULL AND userdomain <> '' AND (userid NOT IN (SELECT userid FROM htblagents WHERE active = 1)) AND 
                                                (name <> 'NT AUTHORITY\SYSTEM')");
        foreach (DataRow dr in dt.Rows)
        {
            dr["username"] = RemoveDiacritics(dr["username"].ToString());
        }

        // The shared dictionary is enumerated only inside the lock, and the kept entries go into
        // the local runningSessions for use after the lock is released.
        lock (Application["lock_runningSessions"])
        {
            foreach (var session in ((Dictionary<string, WebUser>)Application["runningSessions"]))
            {
                var addSession = true;
                foreach (var session2 in runningSessions)
                {
                    // Keeps the first session for each user, comparing lowercased domains and
                    // lowercased usernames without diacritics.
                    if (session2.Value.UserDomain.ToLowerInvariant() == session.Value.UserDomain.ToLowerInvariant() && RemoveDiacritics(session2.Value.UserName).ToLowerInvariant() == RemoveDiacritics(session.Value.UserName).ToLowerInvariant())
                    {
                        addSession = false;
                        break;
                    }
                }
                if (addSession)
                {
                    runningSessions.Add(session.Key, session.Value);
                }
            }
        }

        ActiveClients = dt.Clone();
        foreach (var session in runningSessions)
        {
            var username = RemoveDiacritics(session.Value.UserName).ToLowerInvariant();
            var userdomain = RemoveDiacritics(session.Value.UserDomain).ToLowerInvariant();
            var assets = dt.AsEnumerable().Where(x => x["username"].ToString().ToLowerInvariant() == username && x["userdomain"].ToString().ToLowerInvariant() == userdomain);
            // A session adds a row only when some user row matches and ActiveClients lacks that
            // username and domain, so sessions of active agents or unknown users add nothing.
            if (assets.Any() && !ActiveClients.AsEnumerable().Any(x => x["username"].ToString().ToLowerInvariant() == username && x["userdomain"].ToString().ToLowerInvariant() == userdomain))
            {
                ActiveClients.Rows.Add(assets.CopyToDataTable().Rows[0].ItemArray);
            }
        }
        var dv = ActiveClients.DefaultView;
        dv.Sort = "name ASC";
        ActiveClients = dv.ToTable();
    }

    /// <summary>
    /// Null or empty input returns an empty string. Other text is decomposed, stripped of
    /// nonspacing marks and recomposed, so Ñ becomes N.
    /// </summary>
    public static string RemoveDiacritics(string text)
    {
        if (string.IsNullOrEmpty(text))
            return "";

        string normalizedString = text.Normalize(NormalizationForm.FormD);
        var stringBuilder = new StringBuilder();

        foreach (var c in normalizedString)
        {
            switch (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c))
            {
                case System.Globalization.UnicodeCategory.NonSpacingMark:
                    break;
                default:
                    stringBuilder.Append(c);
                    break;
            }
        }

        return stringBuilder.ToString().Normalize(NormalizationForm.FormC);
    }
}
