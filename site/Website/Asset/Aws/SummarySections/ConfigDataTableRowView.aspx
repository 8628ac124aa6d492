<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Aws_ConfigDataTableRowView" %>

<tr>
    <td colspan="4" class="mhead lijntje" style="height: 19px">
        <img src="<%: imagePath %>" align="absbottom" />
        &nbsp;<%: title %>
    </td>
</tr>

<% if (dataTable.Rows.Count > 0) { %>

<tr>
    <% int count = 1;
	   foreach (System.Data.DataColumn column in dataTable.Columns)
	   { %>
</tr>
<% if (dataTable.Rows[0][column.Caption].ToString() != "")
   {
	  object columnValue = dataTable.Rows[0][column.Caption];
%>

<tr <% if (count % 2 == 0) { %>class="ne"
    <% } %>>
    <td align="right" valign="top" class="stippel" style="white-space: nowrap; padding-left: 24px;"><b><%: LS.Strings.CamelCaseSplit(column.Caption) %>:&nbsp;</b></td>
    <td valign="top" class="stippel" style="white-space: nowrap">
        <% switch (column.DataType.Name)
           {
			   case "DateTime":
				   %>
        <%: ((DateTime)columnValue).ToString(LS.User.Current().DateTimeFormat) %>
        <%break;
			   case "Boolean":
				   %>
        <%: string.IsNullOrEmpty(columnValue.ToString()) ? "no" : (bool)columnValue ? "yes" : "no" %>
        <%break;
			   default:
				   %>
        <%: columnValue.ToString() %>
        <%break;
		   } %>
    </td>
    <td valign="top" class="stippel" width="100%">&nbsp;</td>
</tr>
<% count++;
   } }%>
<% } else { %>
<tr>
    <td>
        <br />
        &nbsp;No information found<br />
        <br />
    </td>
</tr>
<% } %>
