<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_KeyboardLayouts" EnableViewState="false" %>
<%@ Import Namespace="System.Linq" %>
<% if (KeyboardLayouts.Any())
  { %>
    <td width="90" align="right" valign="top"><strong>Keyboard:</strong>&nbsp;</td>
    <td align="left">
        <% foreach (var keyboardLayout in KeyboardLayouts)
           { %>
            <img align="absbottom" alt="" height="16" src="<%=LS.General.PathPrefix() %>images/keyboard.png" width="16" />&nbsp;
            <%= HttpUtility.HtmlEncode(keyboardLayout.DisplayName + " (" + keyboardLayout.Variant + ")") %><a href="https://kbdlayout.info/<%= HttpUtility.UrlEncode(keyboardLayout.FileName) %>" target="_blank"><img src="<%=LS.General.PathPrefix() %>images/link.gif" alt="link" width="26" height="12"/></a>
            <br />
        <% } %>
    </td>
<% } %>
