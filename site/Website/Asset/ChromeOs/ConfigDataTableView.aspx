<%@ Page Language="C#" Inherits="Asset_ChromeOs_ConfigDataTableView" EnableViewState="false" %>
<%-- The first commit keeps only this page's code (182 ConfigDataTableView.aspx.cs): this plain view lists what it loads as the AWS
     section list (208 Asset_Aws_ConfigDataTableView.cs) does: the shown columns of each row, sizes readable, behind the licence. --%>
<% if (DataList.Count == 0) { %>
<tr><td><br />&nbsp;No information found<br /><br /></td></tr>
<% } else { %>
<tr>
    <td valign="top">
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <thead>
                <tr class="sml">
                    <td valign="middle" class="tblcell"></td>
                    <% foreach (var heading in ShownColumns.Values) { %><td valign="middle" class="tblcell" style="white-space: nowrap"><%: heading %></td><% } %>
                    <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                </tr>
            </thead>
            <% if (!Licence.HasAccessToFeatures()) { %>
            <tr><td colspan="<%= ShownColumns.Count + 2 %>"><% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Enums.Features.ChromeOsManagement); %></td></tr>
            <% } else {
                   int rowNumber = 1;
                   foreach (var item in DataList) { %>
            <tr <% if (rowNumber++ % 2 == 0) { %>class="ne"<% } %>>
                <td width="16" valign="top" class="stippel"><img src="<%: ImagePath %>" width="16" height="16" /></td>
                <% foreach (var column in ShownColumns.Keys) {
                       var property = item.GetType().GetProperties().First(p => p.Name.ToLowerInvariant() == column);
                       var value = property.GetValue(item, null);
                       string text = value == null ? "" : MemoryColumns.Contains(column) ? LS.General.ConvertSizeToHumanReadableFormat(value.ToString(), false)
                           : value is DateTime ? ((DateTime)value).ToString(LS.User.Current().DateTimeFormat) : value is bool ? ((bool)value ? "yes" : "no") : value.ToString(); %>
                <td valign="top" class="lef" style="white-space: nowrap"><%: text %></td>
                <% } %>
                <td class="lef">&nbsp;</td>
            </tr>
            <% } } %>
        </table>
    </td>
</tr>
<% } %>
