<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_ChromeOsOUOverview" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%-- WR-4: the view is lost; this one shows the organizational units the code-behind loads --%><% Response.CacheControl = "no-cache"; Response.AddHeader("Pragma", "no-cache"); Response.Expires = -1; %>
<script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
    $('#WTitle<%= TabControlID %>', window.top.document).text("<%= LS.Tr.Do("Chrome OS organizational units", LS.Tr.TranslationEncoding.JavaScript) %>");
    $(document).off('click', '#chromeous<%= TabControlID %> .treeexpander');
    $(document).on('click', '#chromeous<%= TabControlID %> .treeexpander', function () {
        var collapsed = $(this).attr('data-collapsed') === '1';
        $(this).parent().find('> .treechildren').toggle(collapsed);
        $(this).attr('data-collapsed', collapsed ? '0' : '1');
        $(this).attr('src', '<%= LS.General.PathPrefix() %>images/' + (collapsed ? 'collapse.gif' : 'expand.gif'));
    });
</script>
<div class="dragbox-content" id="chromeous<%= TabControlID %>">
<% if (WidgetBuilder == null) {
       Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)LS.Enums.FeatureErrorType.ChromeOSScanning);
   } else if (Ous.Count == 0) { %>
    <%= LS.Tr.Do("No Chrome OS devices scanned yet.", LS.Tr.TranslationEncoding.Html) %>
<% } else { %>
    <%= WidgetBuilder.PrintDisplayItems(Ous) %>
<% } %>
</div>
