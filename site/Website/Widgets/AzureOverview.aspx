<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_AzureOverview" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%-- WR-4: the view is lost; this one shows the tree and the settings the code-behind builds --%><% Response.CacheControl = "no-cache"; Response.AddHeader("Pragma", "no-cache"); Response.Expires = -1; %>
<script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
    $('#WTitle<%= TabControlID %>', window.top.document).text("<%= LS.Tr.Do("Azure overview", LS.Tr.TranslationEncoding.JavaScript) %>");
    $(document).off('click', '#azure<%= TabControlID %> .treeexpander');
    $(document).on('click', '#azure<%= TabControlID %> .treeexpander', function () {
        var collapsed = $(this).attr('data-collapsed') === '1';
        $(this).parent().find('> .treechildren').toggle(collapsed);
        $(this).attr('data-collapsed', collapsed ? '0' : '1');
        $(this).attr('src', '<%= LS.General.PathPrefix() %>images/' + (collapsed ? 'collapse.gif' : 'expand.gif'));
    });
</script>
<div class="dragbox-content">
    <form id="widgetForm" runat="server" target="frmwidget">
    <div class="editpanel" style="display: none; padding: 4px;">
        <%= WidgetBuilder.PrintConfigurationItems(ConfigPrintItems, TabControlID) %>
        <div style="padding-left: 12px;"><input type="checkbox" name="defaultexpanded" id="defaultexpanded<%= TabControlID %>" <% if (Settings.DefaultExpanded) { %>checked="checked"<% } %> />
            <label for="defaultexpanded<%= TabControlID %>"><%= LS.Tr.Do("Expanded by default", LS.Tr.TranslationEncoding.Html) %></label></div>
        <table><tr>
            <td><label for="azureheight<%= TabControlID %>"><%= LS.Tr.Do("Height", LS.Tr.TranslationEncoding.Html) %>:</label></td>
            <td><input id="azureheight<%= TabControlID %>" name="height" value="<%: Settings.Height > 0 ? Settings.Height.ToString() : "auto" %>" style="width: 40px;" />&nbsp;(auto/px)</td>
        </tr></table>
        <input type="submit" class="widgetssavebutton" value="<%= LS.Tr.Do("Save Settings", LS.Tr.TranslationEncoding.Html) %>" />
    </div>
    </form>
    <div id="azure<%= TabControlID %>" style="overflow: auto; height: <%: Settings.Height > 0 ? Settings.Height + "px" : "auto" %>;">
    <% if (DisplayPrintItems.Count == 0 || DisplayPrintItems[0].Children.Count == 0) { %>
        <%= LS.Tr.Do("No Azure resources scanned yet.", LS.Tr.TranslationEncoding.Html) %>
    <% } else { %>
        <%= WidgetBuilder.PrintDisplayItems(DisplayPrintItems) %>
    <% } %>
    </div>
</div>
