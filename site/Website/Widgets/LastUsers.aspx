<%@ Page Language="C#" AutoEventWireup="true" Inherits="Lastusers" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>
<div style="margin:2px;">
<table border="0" cellspacing="0" cellpadding="0">
<% foreach (System.Data.DataRow row in dt.Rows) { %>  <tr>
    <td width="30" height="26" align="center" valign="middle"><img src="Thumbnail.aspx?user=<%= HttpUtility.UrlEncode(row["username"].ToString()) %>&domain=<%= HttpUtility.UrlEncode(row["userdomain"].ToString()) %>&size=26<%= LS.WS.HelpdeskActions.GetUserImageVersion("", row["userdomain"].ToString(), row["username"].ToString()) %>" alt="" width="26" height="26" hspace="2" class="avatar" /></td>

    <td align="left" valign="top" class="stippel"><a href="<%= LS.General.PathPrefix() %>User.aspx?username=<%= HttpUtility.UrlEncode(row["username"].ToString()) %>&userdomain=<%= HttpUtility.UrlEncode(row["userdomain"].ToString()) %>" class="popup" rel="u||<%= HttpUtility.UrlEncode(row["userdomain"].ToString()) %>||<%= HttpUtility.UrlEncode(row["username"].ToString()) %>"><%: row["Displayname"] %></a><br />
<span class="sml">
    <% try { %><%= ((DateTime)row["lastseen"]).ToString(LS.User.Current().DateTimeFormat) %><% } catch { } %>
</span></td>
    <td align="left" valign="top" class="stippel"><img src="images/<%: row["compimage"] %>" alt="" width="10" height="10" hspace="3" vspace="2" /></td>
    <td align="left" valign="top" class="stippel"><a class="popup" rel="<%: row["AssetID"] %>"  href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%: row["AssetID"] %>"><%: row["AssetName"] %></a></td>
    <td class="stippel" style="width: 100%" ></td>
  </tr>
    
  <% } %> 
</table>
</div>
<%= AutoRefresh(30) %>
