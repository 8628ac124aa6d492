<%@ Language="C#" AutoEventWireup="true" Inherits="Asset_Performance_PerformanceActions" EnableViewState="false" %>
