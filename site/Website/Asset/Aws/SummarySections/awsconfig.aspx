<%@ Page language="c#" Inherits="Asset_Aws_AwsConfig" EnableViewState="false" %>
<%@ Import Namespace="LS" %>

<%if (!(Request["long"] == "1"))
  {%>
<tr id="<%: Strings.CamelCase(sectionName).ToLower() %>ToolbarRow" <% if (sectionName == "Security Groups") { %>
    <%= !showAll ? "style=\"display:none\"" : "style=\"display:block\""%>
    <% } else { %>
    style="display: block" <% } %>>
    <td colspan="4" class="mhead lijntje" style="height: 19px">
        <img src="<%=imagePath %>" align="absbottom" />
        &nbsp;<%: sectionName %>
    </td>
    <td align="right" valign="middle" colspan="3" nowrap="nowrap" class="mhead tren_ll
        tren_rr lijntje" style="padding-right: 1px">
    </td>
</tr>
<iframe scrolling="no" frameborder="0" name="sec_<%: Strings.CamelCase(sectionName)%>"
    id="sec_<%: Strings.CamelCase(sectionName)%>" src="<%: sectionPath %>" width="100%"
    class="lijntje" style="border: 0px; padding: 0px; margin: 0px"></iframe>
<%
    }
    else
    {%>
<iframe scrolling="no" frameborder="0" name="sec_" id="sec_" src="<%: sectionPath %>"
    width="100%" class="lijntje" style="border: 0px; padding: 0px; margin: 0px">
</iframe>
<%} %>
