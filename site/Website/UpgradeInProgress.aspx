<%@ Page Language="C#" Inherits="UpgradeInProgress" EnableViewState="false" %>
<% if (string.IsNullOrEmpty(Request["action"]) || Request["action"].ToLower() == "schema") { %>
<!DOCTYPE html>
<html>
<head>
    <title>Miletra - Upgrade in progress</title>
    <meta http-equiv="refresh" content="30" />
</head>
<body>
    <form id="form1" runat="server">
        <h1>Upgrade in progress</h1>
        <p>The database is being prepared for this version of the web console. This page reloads until it is ready.</p>
        <p>Database schema version: <%= CurrentSchema %></p>
        <% if (ServerCurrentlyUpdating != "") { %><p>Scanning server updating the database: <%: ServerCurrentlyUpdating %></p><% } %>
    </form>
</body>
</html>
<% } %>
