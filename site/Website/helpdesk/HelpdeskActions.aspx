<%@ Page Language="C#" Inherits="helpdesk_HelpdeskActions" EnableViewState="false" %>
<%-- the helpdesk actions (073 code-behind; LS.WS.HelpdeskActions.Load answers savenewticket); its dialog forms are in generated classes that stay out --%>
<%= strdata %>
