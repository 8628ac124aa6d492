<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Reportjson.aspx.cs" Inherits="Reportjson" ValidateRequestMode="Disabled" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>
