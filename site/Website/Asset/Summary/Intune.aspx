<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_Intune" EnableViewState="false" %>
<%-- No view of this section survives: its code writes the rows itself. --%>
