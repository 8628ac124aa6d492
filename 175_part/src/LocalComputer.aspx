<%@ Page Language="C#" AutoEventWireup="true" CodeFile="LocalComputer.aspx.cs" Inherits="Asset_Config_Windows_LocalComputer" EnableViewState="false" %>
<%@ Import Namespace="System.Data" %>
<% if (LS.User.Current().IsInRole(LS.Enums.Permission.ViewWindowsConfiguration)) { %>

<%int i = 1; %>
<%string columnName = ""; %>

<%
    DataTable dtWind = new DataTable();
    try{ dtWind = LS.DB.ExecuteObject("Web50hwlocalcomputer", true, LS.DB.NewDBParameter("@AssetID",Request["assetid"]));}catch{}
                
%>
<tr>
    <td>
        <table width="100%" border="0" cellpadding="1" cellspacing="0">
            <tr>
                <% foreach (DataColumn dc in dtWind.Columns) { //foreach column in table%>
                 <% columnName = dc.Caption; //columnname is the text of the header %>
                <td valign="middle" class="tblcell" style="white-space: nowrap"><%if(!LS.Strings.LCase(columnName).Equals("icon")) { %><%=columnName%><%}%></td>
                <%} %>
                <td class="tblcell" width="100%">&nbsp;</td>
            </tr>

            <% foreach (DataRow dr in dtWind.Rows) { //foreach row in table%>
            <% if (LS.Strings.LCase(columnName) != "notscanned") { %>
            <tr <%if (i % 2 == 0) { %>class="ne"
                <%}%>>
                <%}%>
                
                 <%int g = 0; %>
                <%int h = 0; %>
                <% foreach (DataColumn dc in dtWind.Columns) {
                   columnName = LS.Strings.LCase(dc.Caption); //columnname is the text of the header
                   h++;
                  switch(columnName){
                   case "icon": 
                   g++;
                   %>
                <td valign="top" class="stippel">
                    <% if(dr[columnName].Equals(false)){ %>
                    <img width="16" src="images/certificate.png" />
                    <%} else { %>
                    <img width="16" src="images/certificatewithkey.png" />
                    <%} %>
                </td>
                <%break;
            case "archived":%>
                <td width="16" valign="top" class="stippel">
                    <%if(dr[columnName].Equals(false)){%>
                    No
                    <%}else{%>
                    Yes
                    <%}%>
                </td>
                <%break;
            default:
                g++;
                %>
                
                <td valign="top" <%if (g != 1) { %>class="shortColumnText" 
                    <%}  else { %>class="stippel"
                    <%}%>
                    <% if (dc.DataType.ToString()!="System.DateTime"){ %> title="<%=HttpUtility.HtmlEncode(dr[columnName])%>"<%} %>  >
                <%if (dc.DataType.ToString()=="System.DateTime"){%>
                <%=((DateTime)dr[columnName]).ToString(LS.User.Current().DateTimeFormat)%> <%}else{ %>
                    <%=HttpUtility.HtmlEncode(dr[columnName])%><%}%>
                    
                                             
                </td>
                <%break;} %>
                <%}%>

                <td class="lef" width="100%">&nbsp;</td>
            </tr>
            <%i++; %>
            <%} %>
        </table>
    </td>
</tr>
<%} %>
