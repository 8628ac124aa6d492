<%@ Page Language="C#" ContentType="text/html" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" AutoEventWireup="false" EnableSessionState="ReadOnly" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    LS.User.Current().CheckRoleRedirect(Permission.ViewAssets);
    DataTable reportPages = DB.ExecuteObject("web50GetReportpages", true);
    int failedCount = 0;
    DataTable result = new DataTable();
%>

<table width="100%" border="0" cellpadding="0" cellspacing="0">
    <tr>
        <td width="50%" valign="middle" class="compmenu"><strong><img src="<%= General.PathPrefix() %>images/dashboard.png" alt="" width="16" height="16" hspace="1"  align="absbottom" /> Dashboard compliance</strong></td>
    </tr>
    <tr>
        <td valign="top" class="stipleft">
            <div class="mcontentpc" id="compliance">
                <table border="0" cellpadding="1" cellspacing="0">
                    <% foreach (DataRow reportPage in reportPages.DefaultView.Table.Rows)
                       {
                           bool failed = false;
                           result.Reset();
                           try
                           {
                               if ((bool)HttpContext.Current.Application["IsSqlServer"])
                               {
                                   try
                                   {
                                       result = DB.ExecuteDataset("SELECT AssetID FROM " + reportPage["HomepageQuery"] + "  WHERE AssetID=@p1", true, DB.NewDBParameter("@p1", Request["AssetID"]));
                                   }
                                   catch
                                   {
                                       result = DB.ExecuteDataset("SELECT Computername FROM " + reportPage["HomepageQuery"] + "  WHERE Computername=@p1", true, DB.NewDBParameter("@p1", Request["AssetID"]));
                                   }
                               }
                               else
                               {
                                   int assetId = int.Parse(Request["AssetID"]);
                                   result = DB.ExecuteDataset((string)DB.ExecuteScalar("SELECT query FROM tsysDBObjects WHERE DBObjname like @objname", DB.NewDBParameter("@objname", reportPage["HomepageQuery"])));
                                   if (result.Columns.Contains("AssetID"))
                                   {
                                       result = result.Select("AssetID=" + assetId).CopyToDataTable();
                                   }
                                   else
                                   {
                                       result = result.Select("Computername=" + assetId).CopyToDataTable();
                                   }
                               }
                           }
                           catch
                           {
                               failed = true;
                           }

                           if (!failed && result.DefaultView.Table.Rows.Count != 0)
                           {
                               failedCount++; %>
                                <tr>
                                  <td width="12"><img src="<%= General.PathPrefix() %>images/nok.png" width="10" height="10" /></td>
                                    <td class="stippel">
                                        <a href="<%= General.PathPrefix() %>Report/report.aspx?det=<%= HttpUtility.UrlEncode(reportPage["HomepageQuery"].ToString()) %>"
                                           class="redlink">
                                            <%= HttpUtility.HtmlEncode(reportPage["Homepagetitle"]) %></a>
                                    </td>
                                </tr>
                            <% }
                       }

                       if (failedCount == 0)
                       { %>
                        <tr>
                          <td colspan="2">Asset is compliant</td>
                        </tr>
                    <% } %>
                </table>
            </div>
        </td>
    </tr>
</table>
