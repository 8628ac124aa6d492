<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_NumberOfConnectedHubs" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%-- WR-4: the view is lost; this one shows the two fields the code-behind sets, as the OT assets widget does --%>
<div class="dragbox-content" style="width: 100%; padding: 30px 0; text-align: center;">
    <a href="<%= LS.General.PathPrefix() %>Configuration/HubLinkOverview/" style="text-decoration: none;">
        <span style="font-size: 30px;"><b><%= Count %></b></span>
        <br class="clear" /><br />
        <span style="font-size: 16px;"><%: Text %></span>
    </a>
</div>
<%= AutoRefresh(60) %>
