<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" CodeFile="HubLinkOverviewActions.aspx.cs" Inherits="configuration.HubLinkOverview.Configuration_HubLinkOverview_HubLinkOverviewActions" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>
