<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_Navigation" EnableViewState="false" %>

<table width="100%"  border="0" cellspacing="0" cellpadding="1" >
    <% if (LS.User.Current().IsInRole(LS.Enums.Permission.EditUserInformation)) { %>
        <tr>
            <td class="tabheader">User options</td>
        </tr>
        <tr>
            <td>
                <table id="useroptions" width="100%" border="0" cellpadding="1" cellspacing="0">
                    <% if (Editing) { %>
                        <tr>
                            <td align="center" valign="middle"><img src="<%= LS.General.PathPrefix() %>images/save.png" width="16" height="16" style="padding-top:2px; float: left; margin-left: 2px;" hspace="1" /></td>
                            <td width="100%" align="left" class="stippel"><a href="#" id="saveUserChanges" title="Save" class="clicklink">Save user</a></td>
                        </tr>
                        <% if (ExistsInDatabase) { %>
                            <tr>
                                <td align="center" valign="middle"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16" style="padding-top:2px; float: left; margin-left: 2px;" hspace="1" /></td>
                                <td width="100%" align="left" class="stippel"><a href="#" id="deleteuser" title="Delete user" class="clicklink">Delete user</a></td>
                            </tr>
                        <% } %>
                        <tr>
                            <td align="center" valign="middle"><img src="<%= LS.General.PathPrefix() %>images/return.png" width="16" height="16" style="padding-top:2px; float: left; margin-left: 2px;" hspace="1" /></td>
                            <td width="100%" align="left" class="stippel"><a href="<%= LS.General.PathPrefix() %>user.aspx?username=<%: HttpUtility.UrlEncode(Username) %>&amp;userdomain=<%: Userdomain %>&amp;upn=<%: Upn %>" title="Back" class="clicklink">Go back</a></td>
                        </tr>
                    <% } else {
                        if (ExistsInDatabase || IsLocalUser || HdUserId > 0) { %>
                            <tr>
                                <td align="center" valign="middle"><img src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16" style="padding-top:2px; float: left; margin-left: 2px;" hspace="1" /></td>
                                <td width="100%" align="left" class="stippel"><a href="<%= LS.General.PathPrefix() %>user.aspx?username=<%: HttpUtility.UrlEncode(Username) %>&amp;userdomain=<%: Userdomain %>&amp;upn=<%: Upn %>&amp;edit=1" title="Edit" class="clicklink">Edit user</a></td>
                            </tr> 
                        <% }
                        if (ExistsInDatabase || HdUserId > 0) {
                            if (LS.User.Current().IsAgent() && !(bool)((System.Data.DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"]) { %>
                            <tr>
                                <td align="center" valign="middle"><img src="<%= LS.General.PathPrefix() %>images/startnew16.png" width="16" height="16" style="padding-top:2px; float: left; margin-left: 2px;" hspace="1" /></td>
                                <td width="100%" align="left" class="stippel">
                                    <a href="<%= LS.General.PathPrefix() %>helpdesk/NewTicket.aspx?tid=<%= (int)((System.Collections.Generic.Dictionary<string, object>)LS.User.Current().SessionObjects)["newticket"] %><%= HdUserId > 0 ? "&uid=" + HdUserId.ToString() : "&userdomain=" + HttpUtility.UrlEncode(Userdomain) + "&username=" + HttpUtility.UrlEncode(Username) %>" title="Create new ticket for this user" class="clicklink">Create new ticket</a>
                                </td>
                            </tr> 
                        <% }
                        } %>
                        <tr>
                            <td width="16" align="center" valign="middle"><img src="<%= LS.General.PathPrefix() %>images/addtab.png" alt="" width="16" height="16" hspace="1"/></td>
                            <td align="left" class="stippel"><a href="<%= LS.General.PathPrefix() %>editasset.aspx?new=1" class="clicklink">New asset</a></td>
                        </tr>
                    <% } %>
                </table>
            </td>
        </tr>
    <% }
    if (ExistsInDatabase) {
        if (LS.User.Current().IsInRole(LS.Enums.Permission.BasicUserActions) || LS.User.Current().IsInRole(LS.Enums.Permission.AdvancedUserActions)) {
            if (LS.User.Current().IsInRole(LS.Enums.Permission.BasicUserActions)) { %>
            <tr>
                <td class="tabheader" <% if (LS.User.Current().IsInRole(LS.Enums.Permission.EditUserInformation)) { %> style=" border-top: 1px solid #B6B6B6;"<% } %>>Basic actions</td>
            </tr>
            <tr>
                <td>
                    <table width="100%" border="0" cellpadding="1" cellspacing="0">
                        <% foreach (System.Data.DataRow row in DsBasic.Rows) { %>
                            <tr>
                                <td align="center" valign="top"><img src="actions/<%= HttpUtility.UrlEncode(row["icon"].ToString()) %>" alt="" width="16" height="16" hspace="1" /></td>
                                <td align="left" class="stippel" width="100%" style="word-break: break-all; white-space: normal;"><a class="clicklink wrapa runuseraction" style="white-space: normal;" href="#" data-actionid="<%: row["ActionID"] %>" data-userdomain="<%: Userdomain %>" data-username="<%: Username %>" data-confirmation="<%: LS.Strings.LCase(row["confirmation"].ToString()) %>"> <%: row["Description"] %></a>&nbsp; </td>
                            </tr>
                        <% } %>
                    </table>
                </td>
            </tr>
        <% }
            if (LS.User.Current().IsInRole(LS.Enums.Permission.AdvancedUserActions)) { %>
            <tr>
                <td class="tabheader" style="border-top: 1px solid #B6B6B6;">Advanced actions</td>
            </tr>
            <tr>
                <td valign="top">
                    <table width="100%" border="0" cellpadding="1" cellspacing="0">
                        <% foreach (System.Data.DataRow row in DsAdvanced.Rows) { %>
                            <tr>
                                <td align="center" valign="top"><img src="actions/<%: row["icon"] %>" alt="" width="16" height="16" hspace="1" /></td>
                                <td width="100%" align="left" class="stippel" style="word-break: break-all; white-space: normal;">
                                    <a class="clicklink wrapa runuseraction" style="white-space: normal;" href="#" data-actionid="<%: row["ActionID"] %>" data-userdomain="<%: Userdomain %>" data-username="<%: Username %>" data-confirmation="<%: LS.Strings.LCase(row["confirmation"].ToString()) %>"> <%: row["Description"] %></a>
                                </td>
                            </tr>
                        <% } %>
                    </table>
                    <% if (Request.Browser.Type.Contains("Firefox")) { %>
                        <embed type="application/miletra-shellexec-plugin" pluginspage="https://www.vendor.example/firefox/npshellexec.xpi" width="0" height="0" style="visibility: hidden;" />
                    <% } %>
                </td>
            </tr>
        <% }
        }
    } %>
</table>
