<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_WebsiteAccessGroups" EnableViewState="false" %>

<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Models.ActiveDirectory" %>

<script type="text/javascript">
    $(document).ready(function () {
        <% if (ViewModel.IncludeWebsiteAccess == 1)
           {
               if (ViewModel.Groups.Count == 0 && string.IsNullOrEmpty(ViewModel.NameFilter) && ViewModel.FoundFilter == -1 && ViewModel.UacFilter == -1)
               {%>
                $('#clearwebsiteaccess').hide();
                $('#clearwebsiteaccessselected').hide();
            <%} else
              { %>
                $('#clearwebsiteaccess').show();
                $('#clearwebsiteaccessselected').show();
            <% } %>

        <% }
        if (!string.IsNullOrEmpty(ViewModel.FilterWrapper))
        { %>
            var filterElement = $('#<%= HttpUtility.HtmlEncode(ViewModel.FilterWrapper) %> .websiteAccessGroupsNameFilter');
            filterElement.focus();
            if (filterElement.get(0) != undefined) {
                if (filterElement.get(0).setSelectionRange) {
                    var len = filterElement.val().length * 2;
                    filterElement.get(0).setSelectionRange(len, len);
                } else {
                    filterElement.val(filterElement.val());
                }
            }
        <% } %>
    });
</script>

<% if (ViewModel.Groups.Count == 0 && string.IsNullOrEmpty(ViewModel.NameFilter) && ViewModel.FoundFilter == -1 && ViewModel.UacFilter == -1)
   {%>
    <span style="padding-top: 10px; float: left;">
        <% if (ViewModel.IncludeWebsiteAccess == 1)
           {%>
            Access to everyone
        <% }
           else if (ViewModel.BackgroundThreadBusy)
           { %>
            AD groups lookup is currently running.
        <% }
           else if (!string.IsNullOrEmpty(ViewModel.AdGroupsLookupIssue))
           { %>
            An issue occurred while looking for groups: <%= HttpUtility.HtmlEncode(ViewModel.AdGroupsLookupIssue) %>
        <% }
           else
           { %>
            Insufficient permissions to scan <%= LS.NetUtil.IsInDomain() ? "Active Directory" : "Windows" %> groups.
        <% } %>
    </span>
<% } else { %>
    <div style="float: left; margin: 10px 0px 0px 5px; <% if (ViewModel.Page == 0 && ViewModel.GroupsCount <= ViewModel.Top) { %>display: none;<% } %>" class="accessGroupsPagination">
        <a class="prevAccessGroupsPage prevbtn<% if (ViewModel.Page == 0) { %> notshown<% } %>" href="#" style="float: left; font-weight: bold; margin-right: 7px; margin-top: 7px;">
            <img width="12" height="12" align="middle" src="<%= HttpUtility.HtmlEncode(LS.General.PathPrefix()) %>css/images/back_enabled.png" style="margin-left: -1px; margin-right: 5px;" />
            Previous
        </a>
        <p class="groupsShown" style="font-weight: bold; float: left; margin-top: 10px;">
            <%= ViewModel.Page * ViewModel.Top + 1 %> - <%= ViewModel.Page * ViewModel.Top + ViewModel.Groups.Count %> of <%= ViewModel.GroupsCount %> shown
        </p>
        <a class="nextAccessGroupsPage nextbtn<% if (ViewModel.GroupsCount <= (ViewModel.Page + 1) * ViewModel.Top) { %> notshown<% } %>" style="float: left; font-weight: bold; margin-left: 7px; margin-top: 7px;" href="#">Next
            <img width="12" height="12" align="middle" src="<%= HttpUtility.HtmlEncode(LS.General.PathPrefix()) %>css/images/forward_enabled.png" style="margin-right: -1px; margin-left: 5px;" />
        </a>
    </div>
    <br class="clear"/>
    <table cellspacing="0" cellpadding="0" class="configtable fakeWebsiteAccessGroupsHeader" data-sort="<%= HttpUtility.HtmlEncode(ViewModel.Sort) %>" data-order="<%= HttpUtility.HtmlEncode(ViewModel.Order) %>" data-includewebsiteaccess="<%= HttpUtility.HtmlEncode(ViewModel.IncludeWebsiteAccess) %>" data-page="<%= HttpUtility.HtmlEncode (ViewModel.Page)%>" data-roleid="<%= HttpUtility.HtmlEncode(ViewModel.RoleId.HasValue? "" + ViewModel.RoleId.Value : string.Empty) %>">
        <thead>
            <tr class="websiteAccessGroupsSortrow">
                <th>&nbsp;</th>
                <th>&nbsp;</th>
                <th class="sortableTh<% if (ViewModel.Sort == 1) { %> sorting_<%= HttpUtility.HtmlEncode(ViewModel.Order)%><% } %>" rel="1">Group name</th>
                <th class="sortableTh<% if (ViewModel.Sort == 2) { %> sorting_<%= HttpUtility.HtmlEncode(ViewModel.Order)%><% } %>" rel="2">Found during last scan <img class="infoIcon" src="<%=LS.General.PathPrefix() %>images/unknown16.png" title="These groups are scanned using the website, not the service." width="14" height="14" style="top: 2px;"></th>
                <th class="sortableTh<% if (ViewModel.Sort == 3) { %> sorting_<%= HttpUtility.HtmlEncode(ViewModel.Order)%><% } %>" rel="3"><span>UAC issues</span> <img class="infoIcon" src="<%=LS.General.PathPrefix()%>images/unknown16.png" title="These groups might not be accessible when UAC is enabled." width="14" height="14" style="top: 2px;"></th>
                <th>&nbsp;</th>
            </tr>
            <tr>
                <th><input type="checkbox" class="websiteAccessGroupsSelectAll" style="margin-left: 1px;"/></th>
                <th>&nbsp;</th>
                <th><input type="text" class="websiteAccessGroupsNameFilter filtercol" value="<%= HttpUtility.HtmlEncode(ViewModel.NameFilter) %>"/></th>
                <th>
                    <select class="websiteAccessGroupsFoundFilter">
                        <option value="-1" <% if (ViewModel.FoundFilter == -1) { %>selected="selected"<% } %>>All</option>
                        <option value="1" <% if (ViewModel.FoundFilter == 1) { %>selected="selected"<% } %>>Yes</option>
                        <option value="0" <% if (ViewModel.FoundFilter == 0) { %>selected="selected"<% } %>>No</option>
                    </select>
                </th>
                <th>
                    <select class="websiteAccessGroupsUacFilter">
                        <option value="-1" <% if (ViewModel.UacFilter == -1) { %>selected="selected"<% } %>>All</option>
                        <option value="1" <% if (ViewModel.UacFilter == 1) { %>selected="selected"<% } %>>Yes</option>
                        <option value="0" <% if (ViewModel.UacFilter == 0) { %>selected="selected"<% } %>>No</option>
                    </select>
                </th>
                <th>&nbsp;</th>
            </tr>
        </thead>
    </table>
    <br class="clear"/>
    <div class="websiteAccessGroupsContainer" <% if (ViewModel.IncludeWebsiteAccess == 1) { %>style="min-height: auto;"<% } %>>
        <table cellspacing="0" cellpadding="0" class="configtable websiteAccessGroupsTable">
            <tbody>
                <% foreach (WebsiteAdGroup ad in ViewModel.Groups) { %>
                    <tr data-groupid="<%= HttpUtility.HtmlEncode(ad.GroupId) %>">
                        <td><input type="checkbox" class="websiteAccessGroupsCheckbox"/></td>
                        <td><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/page_white_world.png" width="16" height="16" class="websiteAccessGroupsImage"/></td>
                        <td rel="1" title="<%= HttpUtility.HtmlEncode(ad.GroupName) %>"><%= HttpUtility.HtmlEncode(ad.GroupName) %></td>
                        <td rel="2" style="text-align: center;"><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/<%= HttpUtility.HtmlEncode(ad.FoundDuringLastScan ? "check" : "cross") %>-circle.png" width="16" height="16" style="text-align: center; display: inline-block;"/></td>
                        <td rel="3" style="text-align: center;<% if (ViewModel.IncludeWebsiteAccess != 1) { %>border-right: none;<% } %>"><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/<%= HttpUtility.HtmlEncode(ad.UacIssues ? "cross" : "check" ) %>-circle.png" width="16" height="16" style="text-align: center; display: inline-block;"/></td>
                        <td>
                            <% if (ViewModel.IncludeWebsiteAccess == 1) { %>
                                <a href="#" class="deleteWebsiteAccessGroup"><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/delete16.png" width="16" height="16"/></a>
                            <% } %>
                        </td>
                    </tr>
                <% } %>
            </tbody>
        </table>
    </div>
    <input type="hidden" <% if (ViewModel.IncludeWebsiteAccess != 1) { %>id="selectedAccesGroups" name="selectedAccesGroups"<% } %> class="selectedAccesGroups"/>
<% } %>
