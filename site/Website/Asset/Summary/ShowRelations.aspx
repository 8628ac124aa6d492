<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_ShowRelations" EnableViewState="false" %>
<%@ Import Namespace="LS.WS" %>
<%if (CombinedRelations.Rows.Count > 0 || HasEndedRelations)
    {
        int iCounter = 0; %>
    <div id="relationsSection">
    <br />
    <table class="relationstable" width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu">
                <strong>
                    <img src="<%=LS.General.PathPrefix() %>images/relationalmapping.png" alt="" width="16" height="16" hspace="1" align="absbottom" />
                </strong>
                <strong>Relations</strong>
            </td>
        </tr>
    </table>
    <% if (HasEndedRelations)
        { %>
        <script nonce="<%= HttpUtility.HtmlEncode(SecurityHeaders.ContentSecurityPolicyNonce()) %>" type="text/javascript">
            $('#showEndedRelations').on('change', function () {
                var checkbox = $(this);
                var container = $('#relationsSection').parent();
                checkbox.prop('disabled', true);
                $.post('<%=LS.General.PathPrefix() %>AssetActions.aspx?action=showEndedRelations&value=' + (checkbox.prop('checked') ? '1' : '0'))
                    .done(function () {
                        container.load('<%=LS.General.PathPrefix() %>Asset/Summary/ShowRelations.aspx?AssetID=<%=AssetId %>', function (response, status) {
                            if (status === 'error') checkbox.prop('disabled', false);
                        });
                    })
                    .fail(function () {
                        checkbox.prop('checked', !checkbox.prop('checked')).prop('disabled', false);
                        CustomAlert('The setting could not be saved.', 'Error', 'error');
                    });
            });
        </script>
        <table border="0" cellpadding="2" cellspacing="0" style="margin: 8px 0;">
            <tr>
                <td>
                    <input type="checkbox" id="showEndedRelations" class="customswitch" <%if (ShowEndedRelations) { %>checked="checked"<%} %>/>
                </td>
                <td>
                    <label for="showEndedRelations" style="white-space: nowrap;">Also show relations for which the end date has passed.</label>
                </td>
            </tr>
        </table>
    <%} %>
    <table id="userRelationsTable" border="0" cellpadding="2" cellspacing="0" style="width: 100%; margin-bottom: 15px;">
        <tr id="relationsHeader" class="sml">
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Start Date</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">End Date</td>
            <td width="16" valign="middle" class="tblcell">&nbsp;</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Type</td>
            <td width="16" valign="middle" class="tblcell">&nbsp;</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Asset / User / OU / AD group</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Comments</td>
            <td valign="middle" class="tblcell" style="width: 100%">&nbsp;</td>
        </tr>
        <% foreach (System.Data.DataRow dr in CombinedRelations.Rows)
            { %>
            <tr class="<%if (iCounter % 2 == 0) { %>ne <%} if(dr["greyed"].ToString() == "1") { %>greyRelation<% } %>">
                <td align="left" class="lef" style="white-space: nowrap; padding-right: 30px;">
                    <%try
                        { %><%= HttpUtility.HtmlEncode(((DateTime)dr["startDate"]).ToString(LS.User.Current().DateFormat)) %><%}
                    catch {} %>
                </td>
                <td align="left" class="lef" style="white-space: nowrap; padding-right: 30px;">
                    <%try
                        { %><%=HttpUtility.HtmlEncode(((DateTime)dr["EndDate"]).ToString(LS.User.Current().DateFormat))%><%}
                    catch {} %>
                </td>
                <td width="20" height="16" align="center">
                    <img width="16" height="16" valign="top" style="margin-top: 2px" 
                        src="<%=LS.General.PathPrefix() %>images/<%=HttpUtility.HtmlEncode(((dr["iconType"] == DBNull.Value || string.IsNullOrWhiteSpace(dr["iconType"].ToString())) ? "link.png" : dr["iconType"])) %>" />
                </td>
                <td align="left" class="lef" style="white-space: nowrap; padding-right: 30px;">
                    <%= HttpUtility.HtmlEncode(dr["Type"]) %>
                </td>
                <% if (dr["isuser"].ToString() == "1")
                    {
                        // OU
                        if (!string.IsNullOrEmpty(dr["Ou"].ToString()))
                        { %>
                        <td width="20" align="center" class="lef">
                            <img width="16" height="16" valign="top" style="margin-top: 2px" src="<%=LS.General.PathPrefix() %>images/ou.gif" />
                        </td>
                        <td class="lef" style="white-space: nowrap; padding-right: 30px;">
                            <a href="<%=LS.General.PathPrefix() %>Report/report.aspx?det=web50findusersbyOU&title=<%= HttpUtility.UrlEncode(dr["Ou"].ToString()) %>&@OU=<%= HttpUtility.UrlEncode(dr["Ou"].ToString()) %>" title="<%=HttpUtility.HtmlEncode( dr["Ou"].ToString())%>"><%= HttpUtility.HtmlEncode(dr["Ou"].ToString()) %></a>
                        </td>
                    <% }
                        else if (!string.IsNullOrEmpty(dr["AdObjectId"].ToString()))
                  { %>
                        <td width="20" align="center" class="lef">
                            <img width="16" height="16" valign="top" style="margin-top: 2px" src="<%=LS.General.PathPrefix() %>images/user2.png" />
                        </td>
                        <td class="lef" style="white-space: nowrap; padding-right: 30px;">
                            <a href="<%=LS.General.PathPrefix() %>Report/report.aspx?det=web50usersbyadgroup&title=<%= HttpUtility.UrlEncode(dr["AdGroupName"].ToString()) %>&@id=<%= HttpUtility.HtmlEncode(dr["AdObjectId"]) %>" title="<%= HttpUtility.HtmlEncode(dr["AdGroupName"]) %>"><%= HttpUtility.HtmlEncode(dr["AdGroupName"]) %></a>
                        </td>
                    <% }
                        else if (dr["IsLocalUser"].ToString() == "1")
                        { %>
                        <td width="20" align="center" class="lef">
                            <img width="16" height="16" valign="top" style="margin-top: 2px" src="<%=LS.General.PathPrefix() %>images/user.png" />
                        </td>
                        <td class="lef" style="white-space: nowrap;">
                            <div class="relationSelectionLink">
                                <% string fullName = dr["udom"]?.ToString() + "\\" + dr["uname"]?.ToString(); %>
                                <a style="color: var(--text-link);" class="popup" rel="u||<%= HttpUtility.UrlEncode(dr["udom"].ToString()) %>||<%= HttpUtility.UrlEncode(dr["uname"].ToString()) %>" href="<%=LS.General.PathPrefix() %>user.aspx?username=<%= HttpUtility.HtmlEncode(dr["uname"].ToString())%>&amp;userdomain=<%= HttpUtility.HtmlEncode(dr["udom"].ToString())%>"><%= HttpUtility.HtmlEncode(fullName.Length > 22 ? fullName.Substring(0, 20) + "..." : fullName) %></a>
                            </div>
                        </td>
                    <% }
                        else if (dr["upn"] != DBNull.Value && dr["displayName"] != DBNull.Value)
                        {  // Azure user %>
                        <td width="20" align="center"class="lef" >
                            <img width="16" height="16" valign="top" style="margin-top: 2px" src="<%=LS.General.PathPrefix() %>images/azureAd16.png" />
                        </td>
                        <td class="lef" style="white-space: nowrap; padding-right: 30px;">
                            <a style="color: var(--text-link);" class="popup" rel="upn||<%= HttpUtility.HtmlEncode(HttpUtility.UrlEncode(dr["upn"].ToString())) %>" href="<%=LS.General.PathPrefix() %>user.aspx?upn=<%= HttpUtility.HtmlEncode(dr["upn"].ToString()) %>"><%= HttpUtility.HtmlEncode(dr["displayName"].ToString()) %></a>
                        </td>
                    <% }
                    else
                    {
                    %>
                        <td width="20" align="center" class="lef">
                            <img width="16" height="16" valign="top" style="margin-top: 2px" src="<%=LS.General.PathPrefix() %>images/users.png" />
                        </td>
                        <td class="lef" style="white-space: nowrap; padding-right: 30px;">
                            <% if (!(dr["udom"].ToString() == ".." && dr["uname"].ToString() == "Unauthenticated")) { %>
                                <a style="color: var(--text-link);" class="popup" rel="u||<%= HttpUtility.HtmlEncode(HttpUtility.UrlEncode(dr["udom"].ToString())) %>||<%= HttpUtility.HtmlEncode(HttpUtility.UrlEncode(dr["uname"].ToString())) %>" href="<%=LS.General.PathPrefix() %>user.aspx?username=<%= HttpUtility.HtmlEncode(dr["uname"]) %>&amp;userdomain=<%= HttpUtility.HtmlEncode(dr["udom"])%>">
                                    <%= HttpUtility.HtmlEncode(dr["assetname"])%></a>
                            <% } else { %>
                                <span>Built-in Admin</span>
                            <% } %>
                        </td>
           <% } %>
        <% }
                    else
                    {%>
                    <td width="20" align="center" class="lef">
                        <img width="16" height="16" valign="top" style="margin-top: 2px" src="<%=LS.General.PathPrefix() %>images/<%=HttpUtility.HtmlEncode(dr["icon"]) %>" />
                    </td>
                    <td class="lef">
                        <a class="popup" style="padding-right: 30px;" rel="<%= HttpUtility.HtmlEncode(dr["otherassetid"]) %>" href="<%=LS.General.PathPrefix() %>asset.aspx?assetid=<%= HttpUtility.HtmlEncode(dr["otherassetid"]) %>">
                            <%= HttpUtility.HtmlEncode(dr["assetname"]) %>
                        </a>
                    </td>
                <% } %>
                <td class="lef" style="width: 100%;">
                    <%= HttpUtility.HtmlEncode(dr["Comments"]) %>
                </td>
                <td style="width: 100%;">&nbsp;</td>
            </tr>
            <% iCounter += 1;   %>
        <% } %>
    </table>
    </div>
<%} %>
