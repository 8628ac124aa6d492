<%@ Page Language="C#" AutoEventWireup="false" ContentType="text/javascript" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" EnableSessionState="false" %>
<%-- fullcalendar.js from the npm registry, placed beside this page by site/npm/place.sh --%><% Response.WriteFile(Server.MapPath("fullcalendar.js")); %>
