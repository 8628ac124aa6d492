<%@ Page Language="C#" AutoEventWireup="true" CodeFile="updateConfig.aspx.cs" Inherits="Configuration_updateConfig" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>
