<%@ Page Language="C#" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Extensions" %>
<% 
    LS.License l = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.ActiveLicense);

	if ((int)l.Edition != int.Parse(Request["req"]))
	{%>
<div class='yellowmessage' id="inclicensediv" style='width:480px;'>

  <table width="100%" border="0" cellspacing="8" cellpadding="2">
    <tr>
      <td><table border="0" cellspacing="0" cellpadding="0">
        <tr>
          <td width="34" valign="top"><img src="<%= LS.General.PathPrefix() %>images/premiumbig_noshadow.png" width="32" height="32" style="margin-right: 15px;"/></td>
          <td valign="middle"><strong>This feature is NOT available in the
            <%= Server.HtmlEncode(l.Edition.GetDescription()) %>
            version of Miletra.<br/><img src="<%= LS.General.PathPrefix() %>images/hand.png" align="absbottom" />&nbsp;<a href="https://www.miletra.com/pricing" target="_blank">Learn more</a></strong></td>
        </tr>
      </table></td>
    </tr>
  </table>
</div>
<br/>	
<%
}%>
