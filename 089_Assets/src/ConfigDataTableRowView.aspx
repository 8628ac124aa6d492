<%@ Page language="c#" CodeFile="ConfigDataTableRowView.aspx.cs" Inherits="Asset_Aws_ConfigDataTableRowView" EnableViewState="false" %>

<tr>
    <td colspan="4" class="mhead lijntje" style="height: 19px">
        <img src="<%: imagePath %>" align="absbottom" />
        &nbsp;<%: title %>
    </td>
</tr>

<% if (dataTable.Rows.Count > 0)
   {
       %>

<tr>
    <%
   int cnt = 1;
   foreach (System.Data.DataColumn column in dataTable.Columns)
   {
       %>
</tr>
<% 
       if (!dataTable.Rows[0][column.Caption].ToString().Equals(""))
       {
           object value = dataTable.Rows[0][column.Caption];
           %>

<tr <% if (cnt % 2 == 0) { %>class="ne"
    <% } %>>
    <td align="right" valign="top" class="stippel" style="white-space: nowrap; padding-left: 24px;"><b><%: LS.Strings.CamelCaseSplit(column.Caption) %>:&nbsp;</b></td>
    <td valign="top" class="stippel" style="white-space: nowrap">
        <%
    switch (column.DataType.Name)
    {
       // if the object is dateTime then show it with the date format of the user [issue: #3588]
        case "DateTime":
                %><%: ((DateTime)value).ToString(LS.User.Current().DateTimeFormat) %>
        <%
            break;
       case "Boolean":
        %><%: string.IsNullOrEmpty(value.ToString()) || !(bool)value ? "no" : "yes"%>
        <%
           break;
       default:
        %><%: value.ToString()%>
        <%
           break;
    }
   cnt++;
       %>
    </td>
    <td valign="top" class="stippel" width="100%">&nbsp;</td>
</tr>
<% 
   }
    }
   
}
else
{%>
<tr>
    <td>
        <br />
        &nbsp;No information found<br />
        <br />
    </td>
</tr>
<%
} %>
