<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="software_Authorization_AuthorActions" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>
