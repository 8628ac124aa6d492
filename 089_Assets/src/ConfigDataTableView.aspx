<%@ Page language="c#" CodeFile="ConfigDataTableView.aspx.cs" Inherits="Asset_Aws_ConfigDataTableView" EnableViewState="false" %>
<tr>
    <td colspan="7" class="mhead lijntje" style="height: 19px">
        <img src="<%=imagePath %>" align="absbottom" />
        &nbsp;<%: title %>
        <% if (title == "AwsInstances") { %>
        <a class="btn btn-success btn-sm pull-right" href="<%= LS.General.GetAbsPath(LS.General.LSHTTPOptionalAdmin()) %>report.aspx?r=111&assetName=<%= dataTable.Rows.Count == 1 ? LS.Asset.GetAssetNameFromId(LS.Int(Request["assetId"])) : "" %>"><%= LS.Resources.Assets.Asset_Aws_AwsConfig_AccountReport%></a>
        <% } %>
    </td>
</tr>
<%
int cnt = 0;

if (dataTable.Rows.Count > 0)
{
    foreach (System.Data.DataColumn column in dataTable.Columns)
    {
        cnt++;
        %>
<tr <% if (cnt % 2 == 0) { %>class="ne"
    <% } %>>
    <% 
        if (urlColumns.Contains(column.Caption))
        {
            %>
    <td nowrap="nowrap" style="height: 19px;white-space: nowrap;" class="stippel"
        width="10%">
        &nbsp;<a href="<%= LS.General.LSHTTPOptionalAdmin() %>asset.aspx?assetId=<%= urlDetails[cnt - 1] %>">
            <%= dataTable.Rows[0][column.Caption] %></a>
    </td>
    <% 
        }
        else if (memoryColumns.Contains(column.Caption))
        {
            %>
    <td nowrap="nowrap" style="height: 19px;white-space: nowrap;" class="stippel" width="10%">
        &nbsp;<%= LS.Memory(LS.Double(dataTable.Rows[0][column.Caption] != "" ? dataTable.Rows[0][column.Caption] : 0)) == "0" ? "" : LS.Memory(LS.Double(dataTable.Rows[0][column.Caption] != "" ? dataTable.Rows[0][column.Caption] : 0)) %>
    </td>
    <% 
        }
        else if (hoverColumns.Contains(column.Caption))
        {
            %>
    <td nowrap="nowrap" style="height: 19px;white-space: nowrap;" class="stippel" width="10%">
        &nbsp;<%= LS.General.TextToHTML(dataTable.Rows[0][column.Caption].ToString(), true) %>
    </td>
    <% 
        }
        else
        {
            %>
    <td nowrap="nowrap" style="height: 19px;white-space: nowrap;" class="stippel" width="10%">
        &nbsp;<%= dataTable.Rows[0][column.Caption] %>
    </td>
    <% 
         
        }
        if (dataTable.Rows.Count > 1)
        {
            int rowCnt = 0;
            foreach (System.Data.DataRow row in dataTable.Rows)
            {
                // skip first row, has been included before.
                rowCnt++;
                if (rowCnt > 1)
                {
                    if (urlColumns.Contains(column.Caption))
                    {
                        %>
    <td nowrap="nowrap" style="height: 19px;white-space: nowrap;" class="stippel"
        width="10%">
        &nbsp;<a href="<%= LS.General.LSHTTPOptionalAdmin() %>asset.aspx?assetId=<%= urlDetails[cnt - 1] %>">
            <%= row[column.Caption] %></a>
    </td>
    <%
                    }
                    else if (memoryColumns.Contains(column.Caption))
                    {
                        %>
    <td nowrap="nowrap" style="height: 19px;white-space: nowrap;" class="stippel" width="10%">
        &nbsp;<%= LS.Memory(LS.Double(row[column.Caption] != "" ? row[column.Caption] : 0)) == "0" ? "" : LS.Memory(LS.Double(row[column.Caption] != "" ? row[column.Caption] : 0)) %>
    </td>
    <%
                    }
                    else if (hoverColumns.Contains(column.Caption))
                    {
                        %>
    <td nowrap="nowrap" style="height: 19px;white-space: nowrap;" class="stippel" width="10%">
        &nbsp;<%= LS.General.TextToHTML(row[column.Caption].ToString(), true) %>
    </td>
    <%
                    }
                    else
                    {
                        %>
    <td nowrap="nowrap" style="height: 19px;white-space: nowrap;" class="stippel" width="10%">
        &nbsp;<%= row[column.Caption] %>
    </td>
    <%

                    }
                }
            }
        }
        else
        {
            %>
    <td nowrap="nowrap" style="height: 19px;white-space: nowrap;" class="stippel" width="10%">
        &nbsp;<%= dataTable.Rows[0][column.Caption] %>
    </td>
    <% }%>
    <td style="height: 19px;white-space: nowrap;" class="stippel" width="80%">
    </td>
</tr>
<%
    }
   
}
else
{%>
<tr>
    <td>
        <br />
        <%=LS.Resources.Main._NoInformationFound %><br />
        <br />
    </td>
</tr>
<%
} %>
