<%@ Page Title="" Language="C#" AutoEventWireup="false" EnableViewState="false" %>

<%
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Administration);

    string itemID = Request["id"];
    var mappings = LS.Controllers.CredentialMappingsController.GetClonedCachedCredentialMappings().Take(50).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

    if (itemID == null)
    {%>
    <table class="configtable">
        <thead>
            <tr>
                <th>&nbsp;</th>
                <%foreach (string propertyName in LS.Models.CredentialMapping.GetToStringPropertyNames())
                {%>
                    <th><%:propertyName%></th>
                <%}%>
                <th>Credentials</th>
            </tr>
        </thead>
        <tbody>
            <%foreach (LS.Models.CredentialMapping mapping in mappings.Values.Take(50))
            {%>
                <tr>
                    <td><img width="16" height="16" alt="" src="<%=LS.General.PathPrefix() %>images/key.png" /></td>
                    <%foreach (string propertyValue in mapping.GetToStringPropertyValues())
                    {%>
                        <td><%:propertyValue%></td>
                    <%}%>
                    <td>
                        <%if (mapping.Credentials.Any())
                        {%>
                            <table>
                                <thead>
                                    <th>&nbsp;</th>
                                    <%foreach (string propertyName in LS.Models.MappingCredential.GetToStringPropertyNames())
                                    {%>
                                        <th><%:propertyName%></th>
                                    <%}%>
                                </thead>
                                <tbody>
                                    <%foreach (LS.Models.MappingCredential credential in mapping.Credentials.Values)
                                    {%>
                                        <tr>
                                            <td><img width="16" height="16" alt="" src="<%=LS.General.PathPrefix()%>images/<%:credential.Icon %>" /></td>
                                            <%foreach (string propertyValue in credential.GetToStringPropertyValues())
                                            {%>
                                                <td><%:propertyValue%></td>
                                            <%}%>
                                        </tr>
                                    <%}%>
                            </table>
                        <%}%>
                    </td>
                </tr>
            <%}%>
        </tbody>
    </table>
<%}
else if (mappings.ContainsKey(itemID))
    Response.Write(HttpUtility.HtmlEncode((object)mappings[itemID]).Replace("\n", "</br>"));
else Response.Write("Item not found");
%>
