/*
 * Lists the active agents who share a team with the current user and appear in the
 * application-wide running session dictionary. The query rows get usernames without diacritics,
 * and the sessions are reduced under a lock to one per user. Each session then adds at most one
 * matching row, and the result is sorted by name.
 */
using LS;
using LS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

public partial class Widgets_ActiveAgents : BaseControl, System.Web.SessionState.IReadOnlySessionState
{
    public DataTable ActiveAgents;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckAgentRedirect();

        var runningSessions = new Dictionary<string, WebUser>();
        // The inner query finds the current user's teams by username and domain through @p1 and
        // @p2, without checking active; the outer query returns the active agents of those teams.
        var dt = DB.ExecuteDataset(@"SELECT DISTINCT u.name, u.username, u.userdomain, u.userid, u.img
FROM            htblagents AS a INNER JOIN
                         htblusers AS u ON a.userid = u.userid INNER JOIN
                         htblagentteam AS at ON at.agentid = a.agentid INNER JOIN
                         htblteams AS t ON t.teamid = at.teamid
WHERE        (a.active = 1) AND (t.teamid IN
                             (SELECT        t.teamid
                               FROM            htblteams AS t INNER JOIN
                                                         htblagentteam AS at ON at.teamid = t.teamid INNER JOIN
                                                         htblagents AS a ON a.agentid = at.agentid INNER JOIN
                                                         htblusers AS u ON u.userid = a.userid
                               WHERE        (u.username = @p1) AND (u.userdomain = @p2))) ",
            DB.NewDBParameter("@p1", User.Current().UserName),
            DB.NewDBParameter("@p2", User.Current().UserDomain));

        foreach (DataRow dr in dt.Rows)
        {
            // The rows are rewritten in place, so the comparisons below see José as Jose.
            dr["username"] = RemoveDiacritics(dr["username"].ToString());
        }

        lock (Application["lock_runningSessions"])
        {
            foreach (var session in ((Dictionary<string, WebUser>)Application["runningSessions"]))
            {
                var addSession = true;
                foreach (var session2 in runningSessions)
                {
                    // The first session for each user wins: domains are compared lowercased and
                    // usernames lowercased without diacritics, so José and jose in one domain
                    // collapse to one entry.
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

        // Clone copies only the columns, so ActiveAgents starts empty but has the query's schema.
        ActiveAgents = dt.Clone();
        foreach (var session in runningSessions)
        {
            var username = RemoveDiacritics(session.Value.UserName).ToLowerInvariant();
            var userdomain = RemoveDiacritics(session.Value.UserDomain).ToLowerInvariant();
            var assets = dt.AsEnumerable().Where(x => x["username"].ToString().ToLowerInvariant() == username && x["userdomain"].ToString().ToLowerInvariant() == userdomain);
            // A session with no matching row adds nothing. The second test keeps one row per
            // username and domain, and only the values of the first match are copied.
            if (assets.Any() && !ActiveAgents.AsEnumerable().Any(x => x["username"].ToString().ToLowerInvariant() == username && x["userdomain"].ToString().ToLowerInvariant() == userdomain))
            {
                ActiveAgents.Rows.Add(assets.CopyToDataTable().Rows[0].ItemArray);
            }
        }
        var dv = ActiveAgents.DefaultView;
        dv.Sort = "name ASC";
        ActiveAgents = dv.ToTable();
    }

    /// <summary>
    /// Null or empty input gives an empty string. Otherwise form D splits accents into nonspacing
    /// marks, which are dropped before form C recomposes the text, so Ångström becomes Angstrom.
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
