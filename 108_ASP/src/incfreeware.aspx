<%@ Page Language="C#" AutoEventWireup="false" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<table width="100%" border="0" cellspacing="8" cellpadding="2">
  <tr>
    <td><table border="0" cellspacing="0" cellpadding="0">
      <tr>
        <td width="34" valign="top"><img src="<%= LS.General.PathPrefix() %>images/premiumbig.png" width="32" height="32" /></td>
        <td align="right" valign="middle"><strong><a href="https://www.product.example/pricing/?s=t">This feature is NOT available in the Freeware version of Miletra.</a></strong> </td>
      </tr>
      <tr>
        <td width="34" valign="top">&nbsp;</td>
        <td align="right" valign="middle"><img src="<%= LS.General.PathPrefix() %>images/hand.png" align="absbottom" /> <a href="https://www.product.example/pricing/?s=t" ><b>Learn more.</b></a></td>
      </tr>
    </table></td>
  </tr>
</table>
