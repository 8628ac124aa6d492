<%@ Page Language="C#" AutoEventWireup="false" ContentType="text/html" ResponseEncoding="utf-8" EnableViewState="false" MasterPageFile="..\asset.master" EnableEventValidation="false" %>

<asp:Content ID="ContentAssetDetail" runat="server" contentplaceholderid="assetdetail">
<%
    LS.General.CheckWebsiteAccess();
    
    List<LS.Models.Assets.AssetError> ErrorList = new LS.Controllers.AssetErrorController(new LS.DAL.AssetErrorRepository()).GetAll(Int32.Parse(Request["assetid"]));	
%>
    <table width="100%" border="0" cellpadding="1" cellspacing="0" class="boxg">
        <tr>
            <td>
                <table width="100%" border="0" cellpadding="1" cellspacing="0" >
                <%int i = 0; %>
                    <tr>
                        <td class="tblcell">&nbsp;</td>
                        <td align="left" class="tblcell">Type</td>
                        <td align="left" class="tblcell">Item</td>
                        <td align="left" class="tblcell">Message</td>
                        <td align="left" class="tblcell">Time </td>
                        <td align="left" class="tblcell">&nbsp;</td>
                    </tr>
                    <%foreach (var row in ErrorList){%>
                        <tr <%if (i%2==0) {%>class="ne"<%} %>>
                            <td width="16" align="center" valign="middle" class="stippel"><img src="<%=LS.General.PathPrefix()%>images/<%=row.IsRecommendation ? "lightbulb.png" : "warning-orange16.png" %>" width="12" height="12" alt="" /></td>
                            <td align="left" class="stippel" style="width: 200px;"><%=Server.HtmlEncode(row.ErrorMsg)%></td>
                            <td align="left" class="lef" style="width: 150px;"><%=Server.HtmlEncode(row.CfgName)%></td>
                            <td class="lef" style="word-break: break-word; width: 500px;" ><%=Server.HtmlEncode(row.ErrorText)%></td>
                            <td align="right" class="left" style="white-space: nowrap">
                                <%=Server.HtmlEncode(row.LastChanged.ToString(LS.User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture))%>
                            </td>
                            <td align="right" class="lef">&nbsp;</td>
                        </tr>
                    <%i += 1; }%>
            </table>
        </td>
    </tr>
    </table>
    <table border="0" align="left" cellpadding="4" cellspacing="4">
        <tr>
            <td>
                <img src="<%=LS.General.PathPrefix()%>images/hand.png" width="16" height="16" align="absbottom" />&nbsp;
                Find solutions to common problems in the <a href="https://community.miletra.com/t5/troubleshooting-scanning-issues/scanning-troubleshooting-guide/ta-p/64244" style="color: #f88f00; font-weight: bold;" target="_blank">troubleshooting guide</a>.
            </td>
        </tr>
    </table>
</asp:Content>
<asp:Content ID="ContentAssetHead" runat="server" contentplaceholderid="assethead"></asp:Content>
