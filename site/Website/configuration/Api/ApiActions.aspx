<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_Api_ApiActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><% if (Request["action"] == "addapikey" && !IsPostBack) { %><form id="Form3" runat="server" class="frmConfigPopup">
        <table>
            <tr>
                <td><label>Key name: </label></td>
                <td><input type="text" id="description" name="description" style="width: 360px;" class="required"/></td>
            </tr>
            <tr>
                <td><label>Key: </label></td>
                <td><input type="text" id="apikey" name="apikey" class="required" style="width: 360px;" value="<%= System.Guid.NewGuid().ToString() %>"/></td>
            </tr>
        </table>
   </form>    
<% } else if (Request["action"] == "editapikey" && !IsPostBack) { %><form id="Form4" runat="server" class="frmConfigPopup">
        <% System.Data.DataRow dr = LS.DB.ExecuteDataset("SELECT * FROM tsysApiKeys WHERE [keyid] = @p1", new System.Data.IDbDataParameter[] { LS.DB.NewDBParameter("@p1", Request["id"]) }).Rows[0]; %>
        <table>
            <tr>
                <td><label>Key name: </label></td>
                <td><input type="text" id="description" name="description" style="width: 360px;" class="required" value="<%: dr["description"] %>"/></td>
            </tr>
            <tr>
                <td><label>Key: </label></td>
                <td><input type="text" id="apikey" name="apikey" style="width: 360px;"  class="required" value="<%: dr["key"] %>"/></td>
            </tr>
        </table>
   </form>    
<% } %>
