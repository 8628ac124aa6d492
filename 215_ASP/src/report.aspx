<%@ Page Language="C#" AutoEventWireup="false" EnableViewState="false" %><%
    Response.Redirect(LS.General.PathPrefix() + "Report/report.aspx" + Request.Url.Query);
%>
