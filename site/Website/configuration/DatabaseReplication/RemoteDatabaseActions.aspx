<%@ Page Language="C#" ResponseEncoding="utf-8" Title="" Inherits="configuration_DatabaseReplication_RemoteDatabaseActions" EnableViewState="False" EnableEventValidation="false" %><%@ Import Namespace="System.Data" %><%
    if (!IsPostBack)
    {
        if (Request["action"] == "editRemoteDatabase" || Request["action"] == "addRemoteDatabase")
        {%><form id="Form4" runat="server" method="post" enctype="multipart/form-data">
      
    <table>
        <tr>
            <td><label for="exclude">IP or DNS address:</label></td>
            <td><input ID="ipordns" name="IPDNS" class="required stylish" style="width: 200px" <% if (Request["action"] == "editRemoteDatabase") { %> value="<%: RemoteDatabase.Rows[0]["IP/DNS"] %>" <% } %>/></td>
        </tr>
        <tr>
            <td><label for="port">Port: </label></td>
            <td><input type="text" id="addport" name="port" class="stylish required" style="width: 200px" <% if (Request["action"] == "editRemoteDatabase") { %> value="<%: RemoteDatabase.Rows[0]["port"] %>" <% } %> /></td>
        </tr>
        <tr>
            <td><label for="port">Password: </label></td>
            <td><input type="password" id="password" name="password" class="stylish required" autocomplete="off" style="width: 200px" <% if (Request["action"] == "editRemoteDatabase") { %> onfocus="this.value='';" value="*****" <% } %>/></td>
        </tr>
        <tr>
            <td><label for="description">Description: </label></td>
            <td><textarea id="AddDescription" name="description" rows="3" cols="17" style="width: 200px"><% if (Request["action"] == "editRemoteDatabase") { %><%: RemoteDatabase.Rows[0]["Description"] %><% } %></textarea></td>
        </tr>
        <tr>
            <td><label for="schedule">Schedule: </label></td>
            <td>    
            <select name="schedule">
                <% foreach (DataRow schedule in timeschedules.Rows)
                   {
                       if (Request["action"] == "editRemoteDatabase" && RemoteDatabase.Rows[0]["ScheduleID"].ToString() == schedule["ScheduleID"].ToString())
                       {%>
                    <option selected="selected" value="<%: schedule["ScheduleID"] %>"><%: schedule["ScheduleName"] %></option>
                    <%}
                       else
                       {%>
                    <option value="<%: schedule["ScheduleID"] %>"><%: schedule["ScheduleName"] %></option>
                    <%}
                   }%>
            </select>
            </td>
        </tr>
        <tr>
            <td><label for="enabled">Enable</label></td>
            <td><input type="checkbox" name="enabled" value="true" <% if (Request["action"] == "editRemoteDatabase") { if (RemoteDatabase.Rows[0]["enabled"].ToString().ToLowerInvariant() == "true") { %>checked="checked" <% } } else { %> checked="checked" <% } %>></td>
        </tr>
    </table>

  </form>
    
    
    
    
    <%}
    }%>
