<%@ Page Language="C#" AutoEventWireup="true" Inherits="Firstrun_FirstRunPages" EnableViewState="false" %>
<%@ Import Namespace="System.Collections.Generic" %>

<ol>
    <%
        var step = 1;
        var width = MenuItemWidth;
        foreach (var menuItem in MenuItems)
        {
            var classes = new List<string>();
            if (step == 1)
            {
                classes.Add("is-active");
            }
            if (step == MenuItems.Count)
            {
                classes.Add("progress__last");
            }
    %>
        <li <% if (classes.Count > 0) { %>class="<%: string.Join(" ", classes) %>"<% } %> data-step="<%: step %>" data-menuItem="<%: menuItem.ItemNumber %>" style="width: <%: width %>px">
            <span>
                <%: menuItem.Name %>
            </span>
        </li>
        <%
            step++;
        }
    %>
</ol>
