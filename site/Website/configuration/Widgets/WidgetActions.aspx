<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_Widgets_WidgetActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    if (!IsPostBack && Request["action"] == "addWidget")
    { %>
  <script>
      $(document).ready(function () {
          setWidgetIcon();
      });

      $(document).off('change', '#addWidgetFrm #icon');
      $(document).on('change', '#addWidgetFrm #icon', function () {
          setWidgetIcon();
      });

      function setWidgetIcon() {
          $('#addWidgetIcon').attr('src', '<%= LS.General.PathPrefix() %>WidgetsCustom/images/' + $('#addWidgetFrm #icon').val());
      }
  </script>
  <form id="addWidgetFrm" runat="server" class="frmConfigPopup">
    <table border="0" cellspacing="0" cellpadding="1">
      <tr>
        <td>Widget Name:&nbsp;</td>
        <td><input type="text" id="controlname" name="controlname" class="required" style="width:240px;"/></td>
      </tr>
      <tr>
        <td>Web page:&nbsp;</td>
        <td><input type="text" id="pagename" name="pagename" class="required" style="width:240px;"/></td>
      </tr>
      <tr>
        <td>Icon:&nbsp;</td>
        <td><select id="icon" name="icon" style="width:240px;">
          <% foreach (string icon in Icons)
             { %>
          <option value="<%: icon %>"><%: icon %></option>
          <% } %>
        </select><img id="addWidgetIcon" alt="" src="<%= LS.General.PathPrefix() %>WidgetsCustom/images/widget.png"  width="16" height="16" style="margin: 3px 0px 0px 5px;"/></td>
      </tr>
      <tr>
          <td>Access Permissions:&nbsp;</td>
          <td><label><input type="checkbox" id="IsAssetManagement" name="AssetManagement" checked="checked"/>&nbsp;Asset Management</label></td>
      </tr>
      <tr>
        <td>&nbsp;</td>
        <td><label><input type="checkbox" id="IsHelpdesk" name="Helpdesk" checked="checked"/>&nbsp;Helpdesk (Agent)</label></td>
      </tr>
      <tr>
        <td>Additional Option:&nbsp;</td>
        <td><label><input type="checkbox" id="Canedit" name="Canedit"/>&nbsp;Can edit</label></td>
      </tr>
    </table>
    <p><img width="16" height="16" align="absbottom" src="<%= LS.General.PathPrefix() %>images/lightbulb.png">&nbsp;Widgets must be placed in the /WidgetsCustom folder.</p>
  </form>
<% } %>
