<%@ Page Language="C#" Theme="Default" MasterPageFile="~/MasterPages/Main.master" AutoEventWireup="true" CodeFile="Reports_history.aspx.cs" Inherits="history" EnableSessionState="ReadOnly" %>
<%@ Register TagPrefix="uc2" TagName="range" Src="~/UserControls/RangePager.ascx" %>
<asp:Content ID="content1" ContentPlaceHolderID="cphMain" Runat="server">
    <%
    int i = 0;
    if (DsHistory.Rows.Count == 0)
    { %>
        <br /><br /><br /><strong class="enhance"><%=Resources.strings.lblReportNoData %></strong>
    <% } else { 
            bool blnfirst = true;

            foreach (DataRow drinventory in DsHistory.Rows)
            {
                i++;

                if (blnfirst || ((int)drinventory["computerid"] != oldcomputer) || (oldhour.CompareTo(System.Convert.ToDateTime(drinventory["datestamp"]).AddSeconds(30)) > 0)) {
                    mycolumn = DsHistory.Columns.Add();
                    mycolumn.DataType = System.Type.GetType("System.Int32");
                    mycolumn.ColumnName = System.Convert.ToString(i); 
                    rowtel = 0;
                    pos = dt.Rows.Count;
                    dt.Rows.Add();
                    dt.Rows[pos][i-1] = System.DateTime.Now;
                
                    oldcomputer = (int)drinventory["computerid"];
                    oldhour = System.Convert.ToDateTime(drinventory["datestamp"]);
                }
                else
                {
                    rowtel++;
                    if (dt.Rows.Count < (rowtel + 1))
                        dt.Rows.Add();
                    dt.Rows[pos + rowtel][i-1] = -1;
                }

                blnfirst=false;

                dt.Rows[pos][i-1] = drinventory["compname"];
                dt.Rows[pos+1][i-1] = drinventory["domainname"];
                dt.Rows[pos+2][i-1] = drinventory["username"];
                dt.Rows[pos+3][i-1] = drinventory["datestamp"].ToString();
                dt.Rows[pos+4][i-1] = drinventory["inventorynumber"];
                dt.Rows[pos+5][i-1] = drinventory["dateinstalled"].ToString();
                dt.Rows[pos+6][i-1] = drinventory["osname"];
                dt.Rows[pos+7][i-1] = drinventory["productionversion"];

                dt.Rows[pos+8][i-1] = drinventory["manufacturer"];
                dt.Rows[pos+9][i-1] = drinventory["model"];
                dt.Rows[pos+10][i-1] = drinventory["serialnumber"];
                dt.Rows[pos+11][i-1] = drinventory["systemfamily"];
                dt.Rows[pos+12][i-1] = drinventory["loggedinuser"];

                dt.Rows[pos+13][i-1] = drinventory["manufacturer2"];
                dt.Rows[pos+14][i-1] = drinventory["model2"];
                dt.Rows[pos+15][i-1] = drinventory["serialnumber2"];
                dt.Rows[pos+16][i-1] = drinventory["systemfamily2"];
                dt.Rows[pos+17][i-1] = drinventory["osinstalllang"];

                dt.Rows[pos+18][i-1] = drinventory["ostype"];
                dt.Rows[pos+19][i-1] = drinventory["servicepack"];
                dt.Rows[pos+20][i-1] = drinventory["ram"];
                dt.Rows[pos+21][i-1] = drinventory["storage"];
                dt.Rows[pos+22][i-1] = drinventory["ostotalnumberphysicalmemory"];

                dt.Rows[pos+23][i-1] = drinventory["osnumberusers"];
                dt.Rows[pos+24][i-1] = drinventory["inuse"];
                dt.Rows[pos+25][i-1] = drinventory["osinstallationdate"];
                dt.Rows[pos+26][i-1] = drinventory["osconfigurationname"];
                dt.Rows[pos+27][i-1] = drinventory["osplatform"];

                dt.Rows[pos+28][i-1] = drinventory["osserialnumber"];
                dt.Rows[pos+29][i-1] = drinventory["osversionnumber"];
                dt.Rows[pos+30][i-1] = drinventory["visible"];
                dt.Rows[pos+31][i-1] = drinventory["rights"];
                dt.Rows[pos+32][i-1] = drinventory["item"];

                dt.Rows[pos+33][i-1] = drinventory["usereditable"];
                dt.Rows[pos+34][i-1] = drinventory["AssignedTo"];
                dt.Rows[pos+35][i-1] = drinventory["InventoryNumber"];
                dt.Rows[pos+36][i-1] = drinventory["SiteId"];
                dt.Rows[pos+37][i-1] = drinventory["Sitecode"];
                dt.Rows[pos+38][i-1] = drinventory["SitePath"];
                dt.Rows[pos+39][i-1] = drinventory["ComputerId"];
            }

            %>
            <table class="styled" >
                <tr class="ajaxheader">
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled">Compname*</td>
                    <td class="styled">Domainname*</td>
                    <td class="styled">Username*</td>
                    <td class="styled">Datestamp*</td>
                    <td class="styled">inventorynumber*</td>
                    <td class="styled">dateinstalled*</td>
                    <td class="styled">osname*</td>
                    <td class="styled">productionversion*</td>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled">manufacturer*</td>
                    <td class="styled">model*</td>
                    <td class="styled">serialnumber*</td>
                    <td class="styled">systemfamily*</td>
                    <td class="styled">loggedinuser*</td>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled">manufacturer2**</td>
                    <td class="styled">model2**</td>
                    <td class="styled">serialnumber2**</td>
                    <td class="styled">systemfamily2**</td>
                    <td class="styled">osinstalllang</td>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled">ostype</td>
                    <td class="styled">servicepack</td>
                    <td class="styled">ram</td>
                    <td class="styled">storage</td>
                    <td class="styled">ostotalnumberphysicalmemory</td>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled">osnumberusers</td>
                    <td class="styled">inuse</td>
                    <td class="styled">osinstallationdate</td>
                    <td class="styled">osconfigurationname</td>
                    <td class="styled">osplatform</td>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled">osSerialnumber*</td>
                    <td class="styled">osVersionnumber*</td>
                    <td class="styled">visible</td>
                    <td class="styled">rights</td>
                    <td class="styled">item</td>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled">usereditable</td>
                    <td class="styled">AssignedTo</td>
                    <td class="styled">InventoryNumber</td>
                    <td class="styled">SiteId</td>
                    <td class="styled">Sitecode</td>
                    <td class="styled">SitePath</td>
                    <td class="styled">ComputerId</td>
                    <th >&nbsp;&nbsp;</th>
                </tr>
                <% for (i=0; i < dt.Columns.Count; i++) { %>
                <tr>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled"><%:dt.Rows[0][i]%></td>
                    <td class="styled"><%:dt.Rows[1][i]%></td>
                    <td class="styled"><%:dt.Rows[2][i]%></td>
                    <td class="styled"><%:dt.Rows[3][i]%></td>
                    <td class="styled"><%:dt.Rows[4][i]%></td>
                    <td class="styled"><%:dt.Rows[5][i]%></td>
                    <td class="styled"><%:dt.Rows[6][i]%></td>
                    <td class="styled"><%:dt.Rows[7][i]%></td>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled"><%:dt.Rows[8][i]%></td>
                    <td class="styled"><%:dt.Rows[9][i]%></td>
                    <td class="styled"><%:dt.Rows[10][i]%></td>
                    <td class="styled"><%:dt.Rows[11][i]%></td>
                    <td class="styled"><%:dt.Rows[12][i]%></td>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled"><%:dt.Rows[13][i]%></td>
                    <td class="styled"><%:dt.Rows[14][i]%></td>
                    <td class="styled"><%:dt.Rows[15][i]%></td>
                    <td class="styled"><%:dt.Rows[16][i]%></td>
                    <td class="styled"><%:dt.Rows[17][i]%></td>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled"><%:dt.Rows[18][i]%></td>
                    <td class="styled"><%:dt.Rows[19][i]%></td>
                    <td class="styled"><%:dt.Rows[20][i]%></td>
                    <td class="styled"><%:dt.Rows[21][i]%></td>
                    <td class="styled"><%:dt.Rows[22][i]%></td>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled"><%:dt.Rows[23][i]%></td>
                    <td class="styled"><%:dt.Rows[24][i]%></td>
                    <td class="styled"><%:dt.Rows[25][i]%></td>
                    <td class="styled"><%:dt.Rows[26][i]%></td>
                    <td class="styled"><%:dt.Rows[27][i]%></td>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled"><%:dt.Rows[28][i]%></td>
                    <td class="styled"><%:dt.Rows[29][i]%></td>
                    <td class="styled"><%:dt.Rows[30][i]%></td>
                    <td class="styled"><%:dt.Rows[31][i]%></td>
                    <td class="styled"><%:dt.Rows[32][i]%></td>
                    <th >&nbsp;&nbsp;</th>
                    <td class="styled"><%:dt.Rows[33][i]%></td>
                    <td class="styled"><%:dt.Rows[34][i]%></td>
                    <td class="styled"><%:dt.Rows[35][i]%></td>
                    <td class="styled"><%:dt.Rows[36][i]%></td>
                    <td class="styled"><%:dt.Rows[37][i]%></td>
                    <td class="styled"><%:dt.Rows[38][i]%></td>
                    <td class="styled"><%:dt.Rows[39][i]%></td>
                    <th >&nbsp;&nbsp;</th>
                </tr>
        <%      } %>
        </table>
    <%      }  %>
    <uc2:range runat="server" />
</asp:Content>
