<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Bitlocker" EnableViewState="false" %>

<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Models.ActiveDirectory" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%
    if (LS.User.Current().IsInRole(LS.Enums.Permission.ActiveDirectory)) { 
    %>
        <tr>
            <td class="mhead">
                <table width="100%" border="0" cellspacing="0" cellpadding="0">
                    <tr>
                        <td>
                            <% if (LastScan.HasValue) { %>
                                Last AD scan at <%= Server.HtmlEncode(LastScan.Value.ToString(LS.User.Current().DateTimeFormat)) %>
                            <% } else { %>
                                Not scanned yet.
                            <% } %>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr>
            <td>
                <% if (Keys.Count > 0) { %>
                    <table width="100%" cellspacing="0" cellpadding="1" border="0">
                        <tbody>
                            <% var i = 1; %>
                            <% foreach (BitLockerRecoveryKey key in Keys) { %> 
                                <tr <% if (i % 2 == 0) { %>class="ne"<% } %>>
                                    <td width="16">
                                        <img src="<%=General.PathPrefix()%>images/key.png" alt="" width="16" height="16" align="absbottom"/>
                                    </td>
                                    <td>
                                        <%= Server.HtmlEncode(key.RecoveryKey) %>
                                    </td>
                                </tr>   
                                <% i++;  %>
                            <% } %>
                        </tbody>
                    </table>
                <% } else { %>
                    <div style="margin: 15px 5px;">
                        No information found.
                    </div>
                <% } %>
            </td>
        </tr>
    <% } %>
