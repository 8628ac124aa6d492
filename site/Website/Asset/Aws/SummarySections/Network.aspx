<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Aws_Network" %>

<% if (Networks.Rows.Count > 0) { %>
<tr>
    <td valign="top">
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <thead>
                <tr class="sml">
                    <td valign="middle" class="tblcellleft">&nbsp;</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">IP Address</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">MAC Address</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Connection</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Last Seen</td>
                    <td valign="middle" class="tblcell" width="100%">&nbsp;</td>

                </tr>
            </thead>
            <% if (!(Licence.HasAccessToFeatures())) { %>
        </table>
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <tr>
                <td>
                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Licensing.Feature.MANAGE_AWS); %>
                </td>
            </tr>
        </table>
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <% } else { %>
            <% int count = 1;
            System.Data.DataRow previousRow = null;
            foreach (System.Data.DataRow networkRow in Networks.Rows)
            {
               if (previousRow != null && networkRow["LastSeen"].ToString() != "" && networkRow["IfDescription"].ToString() == previousRow["IfDescription"].ToString() && networkRow["ipaddress"].ToString() == previousRow["ipaddress"].ToString())
               {
                  continue;
               }
               previousRow = networkRow;
            %>
            <tr <% if (count % 2 == 0) { %>class="ne"
                <% } %>>
                <td width="20" align="center" class="stippel">
                    <img src="<%= LS.General.PathPrefix() %>images/hardware.gif" alt="" width="16" height="16" /></td>
                <td class="lef" style="white-space: nowrap"><%= System.Web.HttpUtility.HtmlEncode(networkRow["ipaddress"]) %></td>
                <td class="lef" style="white-space: nowrap"><%= System.Web.HttpUtility.HtmlEncode(networkRow["Mac"]) %></td>
                <td class="lef" style="white-space: nowrap">
                    <% if (networkRow["switchassetid"].ToString() != "")
                       { %>
                    <img src="<%= LS.General.PathPrefix() %>images/switch16.png" width="16" height="16" align="absbottom" />
                    <a class="popup" rel="<%= System.Web.HttpUtility.HtmlEncode(networkRow["switchassetid"]) %>" href="<%= LS.General.PathPrefix() %>asset.aspx?assetid=<%= System.Web.HttpUtility.HtmlEncode(networkRow["switchassetid"]) %>"><%= System.Web.HttpUtility.HtmlEncode(networkRow["switchassetname"]) %></a>
                    <img src="<%= LS.General.PathPrefix() %>images/ethernet-connected.png" height="12" align="textbottom" />

                    <% if (string.IsNullOrEmpty(networkRow["IfDescription"].ToString()) && !string.IsNullOrEmpty(networkRow["Portname"].ToString()))
                       { %>port <%= System.Web.HttpUtility.HtmlEncode(networkRow["Portname"]) %><% }
                       else
                       { %><%= System.Web.HttpUtility.HtmlEncode(networkRow["ifIndex"]) %> | <%= System.Web.HttpUtility.HtmlEncode(networkRow["IfDescription"]) %> <% if (!string.IsNullOrEmpty(networkRow["ifName"].ToString()))
                                                              { 
                                                                 %>(<%= System.Web.HttpUtility.HtmlEncode(networkRow["ifName"]) %><% if (!string.IsNullOrEmpty(networkRow["ifAlias"].ToString()))
                                                                                                                                { %> - <%= System.Web.HttpUtility.HtmlEncode(networkRow["ifAlias"]) %><% } %>)<% } }
                    }%>
                </td>
                <td class="lef" style="white-space: nowrap;">
                    <% if (networkRow["LastSeen"].ToString() != "")
                       { %>
                    <span><%= ((DateTime)networkRow["LastSeen"]).ToString(LS.User.Current().DateTimeFormat) %></span>
                    <% } %>
                </td>
                <td class="lef" style="white-space: nowrap">&nbsp;</td>
            </tr>
            <%
               count++;
            } %>
            <% } %>
        </table>
    </td>
</tr>
<% }
   else
   {%>
          <tr>
                <td>
                    <br />
                    &nbsp;No information found<br />
                    <br />
                </td>
            </tr>
<%}%>
