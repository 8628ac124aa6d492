<%@ Page Language="C#" AutoEventWireup="true" CodeFile="EventlogEntries.aspx.cs" Inherits="Asset_Summary_EventlogEntries" EnableViewState="false" %>

<table width="100%" border="0" cellpadding="0" cellspacing="0">
    <tr>
      <td width="50%" valign="middle" class="compmenu"><img src="<%= LS.General.PathPrefix() %>images/event.png" alt="" width="16" height="16" hspace="1" align="absbottom" /> <strong>Recent eventlog entries</strong></td>
      <td width="50%" valign="middle" class="compmenu"><img src="<%= LS.General.PathPrefix() %>images/event.png" alt="" width="16" height="16" hspace="1" align="absbottom" /> <strong>Event summary of last week</strong></td>
    </tr>
    <tr>
      <td valign="top">
        <% if (DsEventLogs.Rows.Count > 0) { %>
            <div style="padding:4px;overflow-y:scroll;height:199px;">
              <table border="0" cellspacing="0" cellpadding="0" >
                <% foreach (System.Data.DataRow v in DsEventLogs.Rows) { %>
                    <tr>
                      <td valign="top"><img src="<%= LS.General.PathPrefix() %>images/<% switch (v["Eventtype"].ToString()) { case "1": %>everrorsm.png<% break; case "2": %>evwarningsm.png<% break; case "3": %>evinformationsm.png<% break; case "4": %>evsuccesssm.png<% break; case "5": %>evfailuresm.png<% break; default: %>space.gif<% break; } %>" alt="" width="10" height="10" hspace="2" vspace="2" /></td>
                      <td valign="top"  style="white-space: nowrap;" ><%= ((System.DateTime)v["Timegenerated"]).ToString(LS.User.Current().DateTimeFormat) %> - <a href="<%= LS.General.PathPrefix() %>events.aspx?AssetID=<%= System.Web.HttpUtility.UrlEncode(Request["AssetID"].ToString()) %>&amp;source=<%= System.Web.HttpUtility.UrlEncode(v["Sourcename"].ToString()) %>"><%= System.Web.HttpUtility.HtmlEncode(LS.Strings.Replace(v["Sourcename"].ToString(), "Microsoft-Windows-", "")) %></a></td>        
                    </tr>
                    <tr>
                      <td valign="top">&nbsp;</td>
                      <td colspan="2" valign="top" style="white-space: nowrap;" class="evstippel sml">
                          <% if (v["Message"].ToString().Length > 115) { %><%= System.Web.HttpUtility.HtmlEncode(LS.Strings.Left(v["Message"].ToString(), 113) + "...") %>
                          <% } else { %><%= System.Web.HttpUtility.HtmlEncode(v["Message"]) %>
                          <% } %>
                      </td>
                    </tr>
                <% } %>
              </table>
            </div>
        <% } else { %>
            <div style="margin:4px">No event log information scanned</div>
        <% } %>
      </td>
      <td valign="top" class="stipleft">
          <% if (DsEvents.Rows.Count > 0) { %>
            <div style="padding:4px;overflow-y:scroll;height:199px;">
               <table border="0" cellspacing="0" cellpadding="0" >
                  <% foreach (System.Data.DataRow z in DsEvents.Rows) { %>
                      <tr>
                        <td valign="top"><img src="<%= LS.General.PathPrefix() %>images/<% switch (z["Eventtype"].ToString()) { case "1": %>everrorsm.png<% break; case "2": %>evwarningsm.png<% break; case "3": %>evinformationsm.png<% break; case "4": %>evsuccesssm.png<% break; case "5": %>evfailuresm.png<% break; default: %>space.gif<% break; } %>" alt="" width="10" height="10" hspace="2" vspace="4"  /></td>
                        <td class="evstippel"><a href="<%= LS.General.PathPrefix() %>events.aspx?AssetID=<%= System.Web.HttpUtility.UrlEncode(Request["AssetID"].ToString()) %>&amp;source=<%= System.Web.HttpUtility.UrlEncode(z["Sourcename"].ToString()) %>" class="clicklink"><%= System.Web.HttpUtility.HtmlEncode(LS.Strings.Replace(z["Sourcename"].ToString(), "Microsoft-Windows-", "")) %></a><a href="<%= LS.General.PathPrefix() %>events.aspx?AssetID=<%= System.Web.HttpUtility.UrlEncode(Request["AssetID"].ToString()) %>&amp;source=<%= System.Web.HttpUtility.UrlEncode(z["Sourcename"].ToString()) %>"></a>&nbsp;</td>
                        <td align="right" class="evstippel stipleft"><%= System.Web.HttpUtility.HtmlEncode(z["Total"]) %></td>
                      </tr>
                  <% } %>
              </table></div>
          <% } else { %>
			<div style="margin:4px">No event log information scanned</div>
          <% } %>
      </td>
    </tr>
  </table>
