<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" EnableSessionState="false" CodeFile="scanstatus.aspx.cs" Inherits="scanstatus" %><%
    LS.General.CheckWebsiteAccess();
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    if (!Serverdown)
    {
        if (Inprogress)
        { %>
<img src="<%= LS.General.PathPrefix() %>images/scanning.gif" width="16" height="11" id="scanimage" rel="1"/> Scan in progress
  
   <% }
        else if (Placeinqueue.ToString() != "0")
        { %>
  <img src="<%= LS.General.PathPrefix() %>images/scanning.gif" width="16" height="11" id="scanimage" rel="1"/> Queued: <%: Placeinqueue %>
      <% }
        else
        { %>
      <img src="<%= LS.General.PathPrefix() %>images/idle.png" width="16" height="11" id="scanimage" rel="0"/><% }
    }
    else
    { %><span class="rred" rel="0">Scanserver unavailable</span><% } %>
