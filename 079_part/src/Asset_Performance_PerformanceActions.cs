/*
 * For each scan-target row, runs the CreateAllDomainPerformances stored procedure once, passing
 * that row's ScanTargetID, domain, LS domain, user name and OU name together with the request's
 * networkID and the current session ID as context. Each row gets its own Query and SQL text, so
 * parameters never carry over between rows, and an empty table runs nothing.
 */
using System.Data;
using System.Text;
using System.Web;
using LS;

public partial class Asset_Performance_PerformanceActions
{
    private static void AddAllAssetsToTarget(HttpRequest r, DataTable dt)
    {
        for (var i = 0; i < dt.Rows.Count; i++)
        {
            var query = new Query();
            var s = new StringBuilder();

            // Concatenating with an empty string turns a null or DBNull column value into an empty
            // string instead of passing null.
            string d1 = dt.Rows[i]["Domain"] + "";
            string lSDomain1 = dt.Rows[i]["LSDomain"] + "";
            string un1 = dt.Rows[i]["Username"] + "";
            string oun1 = dt.Rows[i]["OUName"] + "";

			s.Append("exec CreateAllDomainPerformances ");
			s.Append("@scanTargetId = @scanTargetId, ");
            s.Append("@networkId = @networkId, ");
            s.Append("@domain = @domain, ");
            s.Append("@lsDomain = @lsDomain, ");
            s.Append("@userName = @userName, ");
            s.Append("@ouName = @ouName, ");
			s.Append("@context = @context");

            query.AddParameter("scanTargetId", dt.Rows[i]["ScanTargetID"]);
            query.AddParameter("networkId", r["networkID"]);
            query.AddParameter("domain", d1);
            query.AddParameter("lsDomain", lSDomain1);
            query.AddParameter("userName", un1);
            query.AddParameter("ouName", oun1);
            query.AddParameter("context", HttpContext.Current.Session.SessionID);

			query.executeSQL(s.ToString());
        }
    }
}
