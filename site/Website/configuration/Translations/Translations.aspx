<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_Translations_Default" %><%-- WR-11: the view is lost; this one lists the languages the code-behind loads and marks the default --%>
<asp:Content ID="content1" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>Translations | Configuration</title>
    <script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
        $(document).ready(function () {
            $("#navigationLeft a#translations").addClass("active");
            $("#languagestbl input.languageEnabled").change(function () {
                var box = $(this);
                $.post("TranslationsActions.aspx?action=" + (box.prop("checked") ? "enable" : "disable") + "&id=" + box.closest("tr").data("languageid"), function (ret) {
                    if (ret.Error) { box.prop("checked", !box.prop("checked")); CustomAlert(ret.Emsg, "Error", "error"); }
                });
            });
        });
    </script>
</asp:Content>
<asp:Content ID="content2" ContentPlaceHolderID="MainContent" runat="Server">
    <div class="configbar top"><span class="configbartitle">Translations</span></div>
    <table id="languagestbl" class="reporttable" cellpadding="0" cellspacing="0">
        <tr><th>Language</th><th>English name</th><th>Enabled</th><th>Default</th></tr>
        <% foreach (var language in Languages.Values) { %>
        <tr data-languageid="<%= language.Id %>">
            <td><%: language.Name %></td>
            <td><%: language.EnglishName %></td>
            <td><input type="checkbox" class="languageEnabled" <%= language.Enabled ? "checked=\"checked\" " : "" %><%= language.Id == DefaultLanguageId ? "disabled=\"disabled\"" : "" %>/></td>
            <td><%= language.Id == DefaultLanguageId ? "Default" : "" %></td>
        </tr>
        <% } %>
    </table>
</asp:Content>
