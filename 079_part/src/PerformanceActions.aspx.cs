/*
 * Dispatches on the act request value for users who can scan. "del" deletes one performance
 * execution by ID, and "der" deletes an asset's executions that are linked to a scan target. Both
 * then redirect to the page value only if IsLocalUrl accepts it. "new" loads scan-target
 * parameters for a network and creates performances from each returned row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;


public partial class Asset_Performance_PerformanceActions : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Users without scan rights get an empty response and no action runs.
        if (!LS.User.Current().CanScan)
            return;

        DataTable scantargets;

        if (Request["act"] == "del" && Request["execid"] != null)
        {
			int execId;

            // If the query-string execid is not an integer, nothing is deleted, but the handler
            // still returns.
            if (int.TryParse(Request.QueryString["execid"], out execId))
			{
				var OpenQuery = new Query();
				var SQL = "DELETE FROM performanceExecution WHERE ExecutionID = @execId";

				OpenQuery.AddParameter("execId", execId);

				OpenQuery.executeSQL(SQL);

				var returnPage = Request.QueryString["page"];
				if (IsLocalUrl(returnPage))
					Response.Redirect(returnPage);
			};

			return;
        }

        if (Request["act"] == "der" && Request["assetID"] != null)
        {
			int assetId;

			if (int.TryParse(Request["assetID"], out assetId))
            {
                var OpenQuery = new Query();
                // The inner join limits deletion to executions that have a
                // performanceTargetExecution row, so the asset's other executions stay.
                var SQL = "DELETE performanceExecution FROM performanceExecution INNER JOIN performanceTargetExecution ON performanceTargetExecution.ExecutionID = performanceExecution.ExecutionID WHERE performanceExecution.AssetID = @assetId";

				OpenQuery.AddParameter("assetId", assetId);

                OpenQuery.executeSQL(SQL);

                var returnPage = Request.QueryString["page"];
                if (IsLocalUrl(returnPage))
                    Response.Redirect(returnPage);
            };

			return;
        }


        if (Request["act"] == "new" && Request["networkID"] != null)
        {
			var db = new Database();
			db.OpenQuery("EXEC getScanTargetParameter @networkId", "networkId", Request["networkID"]);

			scantargets = db.FillResultSetDataTable();

            if (scantargets.Rows.Count > 0)
            {
                AddAllAssetsToTarget(Request, scantargets);
            }
        }
    }

    private bool IsLocalUrl(string url)
    {
        if (string.IsNullOrEmpty(url))
            return false;

        foreach (var c in url)
        {
            if (char.IsControl(c))
                return false;
        }

        Uri absolute;
        // Absolute URLs pass only for http or https on the same host and port as this request.
        if (Uri.TryCreate(url, UriKind.Absolute, out absolute))
        {
            return (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps)
                && string.Equals(absolute.Authority, Request.Url.Authority, StringComparison.OrdinalIgnoreCase);
        }

        // Relative paths are rejected if they start with "//", "/\" or "\", because browsers may
        // read these as a different host.
        return !url.StartsWith("//") && !url.StartsWith("/\\") && !url.StartsWith("\\");
    }
}
