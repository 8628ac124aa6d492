<%@ Page Language="C#" AutoEventWireup="false" ContentType="text/javascript" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" EnableSessionState="false" %>
<%-- jquery.blockUI.js from the npm registry, placed beside this page by site/npm/place.sh --%><% Response.WriteFile(Server.MapPath("jquery.blockUI.js")); %>
