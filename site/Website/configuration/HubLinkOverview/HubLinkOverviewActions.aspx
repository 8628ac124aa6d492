<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="configuration.HubLinkOverview.Configuration_HubLinkOverview_HubLinkOverviewActions" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>
