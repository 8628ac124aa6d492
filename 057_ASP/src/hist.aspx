<%@ Page Language="C#" AutoEventWireup="false" enableEventValidation="false" MasterPageFile="~/asset.master" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>

<asp:Content ID="Content1" ContentPlaceHolderID="assethead" runat="server">
</asp:Content>

<asp:Content ID="Content2" ContentPlaceHolderID="assetdetail" runat="Server">
 
 <% 
     LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.View);
     System.Data.DataTable dthist = LS.DB.ExecuteObject("web50comphistory", true, LS.DB.NewDBParameter("@comp", Request["AssetID"]));
     DataTable dtinfo = new DataTable();
     System.DateTime lastdate = DateTime.Now.AddYears(-50);
    %>  
<table width="100%" border="0" cellpadding="1" cellspacing="0">
  <% foreach (DataRow r in dthist.Rows)
  {
      if (lastdate != ((DateTime)r["byhour"]))
      {%>
  <tr>
    <td><table width="100%" border="0" cellspacing="0" cellpadding="0" class="compmenu" style="margin-bottom:2px;">
      <tr>
        <td><img src="<%=General.PathPrefix() %>images/history10.png" width="10" height="10" vspace="2"  align="absbottom"/> <%
        
        
      try
        {%><%=((DateTime)r["byhour"]).ToString(LS.User.Current().DateFormat)%> <%=((DateTime)r["byhour"]).ToString("HH")%>h<%
      }
      catch
      {
      }%></td>
      </tr>
    </table></td>
  </tr>
  <%}%>
  <tr>
    <td>   
      <%
          dtinfo.Reset();
          dtinfo.Clear();
          switch (r["item"].ToString().ToLowerInvariant())
          {
              case "firstseen":
      %>
              <img src="<%=General.PathPrefix() %>images/history.png" width="16" height="16" hspace="2" align="absbottom" /> First added
              <%
                  break;
              //Software-------------------
              case "software":
                  dtinfo = LS.DB.ExecuteDataset("SELECT tblSoftwareHist.AssetID, tblSoftwareHist.softwareVersion, tblSoftwareHist.Installdate, tblSoftwareHist.Action,tblSoftwareuni.softwarename, tblSoftwareuni.SoftwarePublisher FROM tblSoftwareHist INNER JOIN         tblSoftwareuni ON tblSoftwareHist.softid = tblSoftwareuni.SoftID WHERE(tblSoftwareHist.Trackercode = @trackercode)", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                  <img src="<%=General.PathPrefix() %>images/software.png" hspace="2"  align="absbottom" title="software"/>
                  <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                  <%:dtinfo.Rows[0]["Softwarename"]%>
                  <%if (dtinfo.Rows[0]["softwareversion"].ToString() != "")
                      { %>
                        - <%:dtinfo.Rows[0]["softwareversion"]%>
                  <%}
                      if (dtinfo.Rows[0]["softwarepublisher"].ToString() != "")
                      { %>
                        - <%:dtinfo.Rows[0]["softwarepublisher"]%>
                  <%}
                      if (dtinfo.Rows[0]["installdate"].ToString() != "")
                      {
                          try
                          {
                              %>
                            - Installed on <%=((DateTime)dtinfo.Rows[0]["installdate"]).ToString(LS.User.Current().DateFormat)%> 
                        <%
                          }
                          catch
                          {
                          }
                      }
                 }
                  break;
              //---------------------------------
              case "usersingroup":
                  dtinfo = LS.DB.ExecuteDataset("select * from tblusersingrouphist where trackercode=@trackercode", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                  <img src="<%=General.PathPrefix() %>images/useringroups.png" hspace="2"  align="absbottom" title="users in groups"/>
                  <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                  <%:dtinfo.Rows[0]["domainname"]%>\<%:dtinfo.Rows[0]["username"]%> from group <%:dtinfo.Rows[0]["groupname"]%>
              <%}
                  break;
              //---------------------------------
              case "quickfixengineering":
                  dtinfo = LS.DB.ExecuteDataset("Select tblQuickFixEngineeringhist.AssetID,   tblQuickFixEngineeringuni.Description, tblQuickFixEngineeringuni.HotFixID,   tblQuickFixEngineeringhist.Action From tblQuickFixEngineeringhist Inner Join   tblQuickFixEngineeringuni On tblQuickFixEngineeringhist.QFEID =     tblQuickFixEngineeringuni.QFEID Where tblQuickFixEngineeringhist.Trackercode = @trackercode", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                  <img src="<%=General.PathPrefix() %>images/quickfix.png" hspace="2"  align="absbottom" title="Updates"/>
                  <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                  <%:dtinfo.Rows[0]["description"]%>
                  <%if (Strings.InStr(dtinfo.Rows[0]["description"].ToString(), dtinfo.Rows[0]["hotfixid"].ToString()) == -1)
                      { %>
                  <%:dtinfo.Rows[0]["hotfixid"]%>
                  <%}
                  }
                  break;
              //---------------------------------
              case "ieactivex":
                  dtinfo = LS.DB.ExecuteDataset("select * from tblieactivexhist where trackercode=@trackercode", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                  <img src="<%=General.PathPrefix() %>images/ieextensions.png" hspace="2"  align="absbottom" title="Active-x controls"/>
                  <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                  <%:dtinfo.Rows[0]["codebase"]%>
              <%}
                  break;
              //---------------------------------
              case "ieextensions":
                  dtinfo = LS.DB.ExecuteDataset("select * from tblIEExtensionshist where trackercode=@trackercode", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                <img src="<%=General.PathPrefix() %>images/ieextensions.png" hspace="2"  align="absbottom" title="IE Extensions"/>
                <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                <%:dtinfo.Rows[0]["control"]%> <%:dtinfo.Rows[0]["Buttontext"]%>
              <%}
                  break;
              //---------------------------------
              case "autorun":
                  dtinfo = LS.DB.ExecuteDataset("SELECT tblAutorunhist.AssetID, tblAutorunhist.Lastchanged, tblAutorunhist.Action,tblAutorunUni.Caption,tblAutorunUni.Command FROM tblAutorunhist JOIN tblAutorunUni ON tblAutorunhist.AutorunUNI = tblAutorunUni.AutorunUNI WHERE  (tblAutorunhist.Trackercode = @trackercode)", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                <img src="<%=General.PathPrefix() %>images/autorun.png" hspace="2"  align="absbottom" title="Autorun"/>
                <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                <%:dtinfo.Rows[0]["caption"]%> <%:dtinfo.Rows[0]["Command"]%>
              <%}
                  break;
              //---------------------------------
              case "shares":
                  dtinfo = LS.DB.ExecuteDataset("SELECT      tblSharesHist.AssetID, tblSharesHist.Lastchanged, tblSharesHist.Action, tblSharesUni.Caption, tblSharesUni.Name,tblSharesUni.Path, tblSharesUni.Type FROM tblSharesHist INNER JOIN tblSharesUni ON tblSharesHist.ShareUniqueID = tblSharesUni.ShareUniqueID WHERE (tblSharesHist.Trackercode = @trackercode)", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                  <img src="<%=General.PathPrefix() %>images/shares.png" hspace="2"  align="absbottom" title="Shares"/>
                  <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                  <%:dtinfo.Rows[0]["name"]%> <%:dtinfo.Rows[0]["path"]%>
              <%}
                  break;
              //---------------------------------
              case "groups":
                  dtinfo = LS.DB.ExecuteDataset("SELECT tblGroupUni.Name AS Username, tblGroupsHist.Lastchanged, tblGroupsHist.Action FROM tblGroupsHist JOIN tblGroupUni ON tblGroupsHist.GroupID = tblGroupUni.GroupID WHERE (tblGroupsHist.Trackercode = @trackercode)", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                  <img src="<%=General.PathPrefix() %>images/groups.png" hspace="2"  align="absbottom" title="Groups"/>
                  <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                  <%:dtinfo.Rows[0]["Username"]%>
              <%}
                  break;
              //---------------------------------
              case "monitor":
                  dtinfo = LS.DB.ExecuteDataset("select * from tblmonitorhist where trackercode=@trackercode", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                  <img src="<%=General.PathPrefix() %>images/monitor.png" hspace="2"  align="absbottom" title="Monitor"/>
                  <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                  <%:dtinfo.Rows[0]["monitormodel"]%> <%:dtinfo.Rows[0]["monitormanufacturer"]%>
              <%}
                  break;
              //---------------------------------
              case "idecontroller":
                  dtinfo = LS.DB.ExecuteDataset("select * from tblidecontrollerhist where trackercode=@trackercode", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                  <img src="<%=General.PathPrefix() %>images/ide.png" hspace="2"  align="absbottom" title="IDE Controller"/>
                  <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                  <%:dtinfo.Rows[0]["caption"]%>
              <%}
                  break;
              //---------------------------------
              case "physicalmemory":
                  dtinfo = LS.DB.ExecuteDataset("select * from tblphysicalmemoryhist where trackercode=@trackercode", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                <img src="<%=General.PathPrefix() %>images/memory.png" hspace="2"  align="absbottom" title="Memory"/>
                <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                <%:dtinfo.Rows[0]["DeviceLocator"]%> <%
                        try
                        {
                            %><%=Math.Truncate((double)dtinfo.Rows[0]["Capacity"] / 1024 / 1024)%> MB<%
                        }
                        catch
                        {
                        }%>
              <%}
                  break;
              //---------------------------------
              case "physicalmemoryarray":
                  dtinfo = LS.DB.ExecuteDataset("select * from tblphysicalmemoryarrayhist where trackercode=@trackercode", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                  <img src="<%=General.PathPrefix() %>images/memory.png" hspace="2"  align="absbottom" title="Memory array"/>
                  <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                  Devices: <%:dtinfo.Rows[0]["Memorydevices"]%> <%
                         try
                         {
                             if (dtinfo.Rows[0]["MaxCapacity"] != System.DBNull.Value)
                             {
                                 %>
                            - MaxCapacity: <%=Math.Truncate((decimal)dtinfo.Rows[0]["MaxCapacity"] / 1024 / 1024)%> MB<%
                             }
                         }
                         catch
                         {
                         }
                  }
                  break;
              //---------------------------------
              case "iebho":
                  dtinfo = LS.DB.ExecuteDataset("select * from tblIEbhohist where trackercode=@trackercode", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
              <img src="<%=General.PathPrefix() %>images/activex.png" hspace="2"  align="absbottom" title="BHO"/>
              <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
              <%:dtinfo.Rows[0]["control"]%>
              <%}
                  break;
              //---------------------------------
              case "iebars":
                  dtinfo = LS.DB.ExecuteDataset("select * from tblIEbarshist where trackercode=@trackercode", true, LS.DB.NewDBParameter("@trackercode", r["trackercode"]));
                  if (dtinfo.Rows.Count > 0)
                  { %>
                  <img src="<%=General.PathPrefix() %>images/activex.png" hspace="2"  align="absbottom" title="IEBAR"/>
                  <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)(int) Utils.FixDbNull<decimal>(dtinfo.Rows[0]["action"])) %>" width="10" height="10" alt=""/>
                  <%:dtinfo.Rows[0]["control"]%>
                <%}
                  break;
              //---------------------------------
              case "processor":
                  %>
              <img src="<%=General.PathPrefix() %>images/processor.png" hspace="2"  align="absbottom" title="Processor"/>
              <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction) Utils.FixDbNull<decimal>(r["action"])) %>" width="10" height="10" alt=""/>
              <%:r["item"].ToString().ToLowerInvariant()%> <%:r["lastchanged"]%>
           <%
                  break;
              //---------------------------------
              default:
            %>
            <img src="<%=General.PathPrefix() %>images/<%:Enums.ActionMethods.GetIcon((Enums.HistoryAction)Utils.FixDbNull<decimal>(r["action"]))%>" width="10" height="10" alt=""/>
            <%:r["item"]%> <%:r["lastchanged"]%>
          <%
                  break;
          } %> - <%:((DateTime)r["lastchanged"]).ToString(LS.User.Current().DateTimeFormat) %></td>
  </tr>
  <%lastdate = (DateTime)r["byhour"];
          }%>
</table>
</asp:Content>
