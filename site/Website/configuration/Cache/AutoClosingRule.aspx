<%@ Page Title="" Language="C#" AutoEventWireup="false" EnableViewState="false" %>

<%
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Administration);

    int itemID = int.Parse(Request["id"] ?? "0");
    var rules = LS.Controllers.AutomaticClosingRuleController.GetClonedCachedAutomaticClosingRules();

    if (itemID == 0)
    {%>
    <table class="configtable">
        <thead>
            <tr>
                <th>&nbsp;</th>
                <%foreach (string propertyName in LS.Models.Helpdesk.AutomaticClosingRule.GetToStringPropertyNames())
                {%>
                    <th><%:propertyName%></th>
                <%}%>
            </tr>
        </thead>
        <tbody>
            <%foreach (var rule in rules.Values.Take(50))
            {%>
                <tr>
                    <td><img width="16" height="16" alt="" src="<%=LS.General.PathPrefix() %>images/tick.png" /></td>
                    <%foreach (string propertyValue in rule.GetToStringPropertyValues())
                      {%>
                        <td><%:propertyValue%></td>
                    <%}%>
                </tr>
            <%}%>
        </tbody>
    </table>
<%}
else if (rules.ContainsKey(itemID))
    Response.Write(rules[itemID].ToString().Replace("\n", "</br>"));
else Response.Write("Item not found");
%>
