<%@ Page language="c#" CodeFile="Network.aspx.cs" Inherits="Asset_Aws_Network" EnableViewState="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>
<div style="margin-top: 10px;"></div>


<table cellpadding="0" cellspacing="0" class="stl" style="width:100%">
    <tr>
        <td width="20" height="42">&nbsp;<b>#</b>
        </td>
        <td width="20" height="42">
            &nbsp;
        </td>
        <td nowrap="nowrap">
            &nbsp;<%= LS.Resources.Assets.DeviceChange_IP4Address %>
        </td>
        <td nowrap="nowrap">
            &nbsp;<%= LS.Resources.Main.Subnet %>
        </td>
        <td nowrap="nowrap">
            &nbsp;<%= LS.Resources.Main.Gateway %>
        </td>
    </tr>

<%
    int cnt = 0;
    foreach (DataRow dr in Networks.Rows)
    {
%>
        <tr>
            <td align="right">
                <%=++cnt %>
            </td>
            <td align="center">
                <img src="<%= General.GetImagePath("network.png") %>" width="16" height="16" align="absbottom"/>
            </td>
            <td>  
                &nbsp;<%=dr["IpAddress"] %>
            </td>
            <td>
                &nbsp;<%=dr["Subnet"] %>
            </td>
            <td nowrap="nowrap">
                &nbsp;<%=dr["Gateway"] %>
            </td>
        </tr>
<%    
    } 
%>
</table>
