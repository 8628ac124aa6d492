<%@ Page Language="C#" Inherits="helpdesk_HelpdeskActions" EnableViewState="false" %>
<%-- the helpdesk actions (073 code-behind); web.config serves this path by 073's generated class, which renders the dialog forms --%>
<%= strdata %>
