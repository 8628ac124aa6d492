<%@ Page Title="" Language="C#" MasterPageFile="Reports.master" AutoEventWireup="true" CodeFile="report_history.aspx.cs" Inherits="history" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" Runat="Server">
<title>Windows Configuration History</title>
<style type="text/css">

    /* Two button pagination - previous / next */

    .enabled {
	    height: 14px;
	    cursor: pointer;
	    color: #111 !important;
    }


    .paginate:hover {
	    text-decoration: none !important;
    }
    .paginate {
	    outline: none;
    }

    .disabled {
	    color: #666 !important;
	    cursor: pointer;
	    color: #b3b3b3 !important;
        visibility: hidden;  
        color: #999999!important;
    }

    .previous {
	    padding-left: 23px;
    }
    .next {
	    padding-right: 23px;
	    margin-left: 10px;
    }
</style>
<script type="text/javascript">
    $(document).ready(function () {
        $(window).trigger('resize');
    });
    $(window).resize(function () {
        $('#historytable').css('width', (parseInt($(window).width()) - parseInt('<%:LS.General.GetNavigationLeftWidth() + 10 %>') + 'px'));
    });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">
<div id="reptitle">
    <span id="titletext">Windows Configuration History</span>
</div>
<br/>
<br />
<div style="padding:10px 4px; margin-left: <%:LS.General.GetNavigationLeftWidth() + 5 %>px; clear:both;"><a class="paginate btn <%:start >= reclength ? "enabled":"disabled" %>" href="<%=LS.General.PathPrefix() %>Report/history.aspx?start=<%=start-reclength %>" style="margin:0 10px"><img width="12" height="12" style="margin-left: -1px; margin-right: 5px;float: left" src="<%=LS.General.PathPrefix() %>css/images/back_enabled.png"><span>Previous</span></a>Showing history <strong><%=start + 1 %></strong> to <strong><%=DsHistory.Rows.Count + start %></strong> <a class="paginate btn <%:DsHistory.Rows.Count == reclength ? "enabled":"disabled" %>" href="<%=LS.General.PathPrefix() %>Report/history.aspx?start=<%=start+ reclength %>" style="margin:0 10px"><img width="12" height="12" style="margin-right: -1px; margin-left: 5px;float:right" src="<%=LS.General.PathPrefix() %>css/images/forward_enabled.png"><span>Next</span></a> </div>
 <table id="historytable" border="0" cellpadding="1" cellspacing="1" style="margin-left: <%:LS.General.GetNavigationLeftWidth() + 10 %>px; width: auto;">
   <%foreach (DataRow dr in DsHistory.Rows){
     if (oldcomputer != Convert.ToInt32(dr["assetid"]))
     {%>
   <tr>
     <td colspan="2"><table width="100%" border="0" cellspacing="0" cellpadding="1" class="compmenu" style="margin-bottom:4px;margin-top:4px;">
       <tr>
         <td><img src="<%=LS.General.PathPrefix()%>images/<%:dr["compimage"]%>"  />&nbsp;<span class="bigt"><a href="<%=LS.General.PathPrefix()%>asset.aspx?assetid=<%=dr["assetid"]%>" class="clicklink popup" rel="<%=dr["assetid"]%>"><%if (dr["fqdn"].ToString() != "")
                   {
                       pos = Strings.InStr(dr["fqdn"].ToString(), ".");
                       if (pos != -1)
                       {%><%:Strings.Left(dr["fqdn"].ToString(),pos)%><font color="#999999" size="1"><%:Strings.Mid(dr["fqdn"].ToString(),pos)%></font>
                    <%}
                       else
                       {%><%:dr["fqdn"] %><%
                       }
                   }else{%><%:dr["Assetname"] %><%}%></a></span></td>
       </tr>
     </table></td>
   </tr>
   <%} %>
   <tr>
     <td width="10">&nbsp;</td>
     <td><%dt.Clear();
           switch (dr["item"].ToString().ToLowerInvariant())
           {
               case "software":
                   dt = DB.ExecuteDataset(
                       "SELECT tblSoftwareHist.AssetID, tblSoftwareHist.softwareVersion, tblSoftwareHist.Installdate, tblSoftwareHist.Action,tblSoftwareuni.softwarename, tblSoftwareuni.SoftwarePublisher FROM tblSoftwareHist JOIN         tblSoftwareuni ON tblSoftwareHist.softid = tblSoftwareuni.SoftID WHERE(tblSoftwareHist.Trackercode = @trackercode)", DB.NewDBParameter("@trackercode", dr["trackercode"])); if (dt.Rows.Count > 0) { %>
                <img src="<%=LS.General.PathPrefix()%>images/software.png" hspace="2"  align="absbottom" title="software"/>
                <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>                    
                <%:dt.Rows[0]["Softwarename"].ToString()%>
                <%if (dt.Rows[0]["softwareversion"].ToString() != ""){ %>
                   - <%:dt.Rows[0]["softwareversion"].ToString()%>
                <%}
                    if (dt.Rows[0]["softwarepublisher"].ToString() != "")
                    {%>
                   - <%:dt.Rows[0]["softwarepublisher"].ToString()%>
              <%}
                  if (dt.Rows[0]["installdate"].ToString() != "")
                  {
                      try
                      {
                   %>
                   - Installed on <%=((DateTime)dt.Rows[0]["installdate"]).ToString(LS.User.Current().DateTimeFormat)%><%}
                  catch{}
              }
              }
               break;
               case "usersingroup":
                     dt = DB.ExecuteDataset("select * from tblusersingrouphist where trackercode=@trackercode", DB.NewDBParameter("@trackercode", dr["trackercode"])); if (dt.Rows.Count > 0) { %>
                <img src="<%=LS.General.PathPrefix()%>images/useringroups.png" hspace="2"  align="absbottom" title="users in groups"/>                
                <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>    
                  <%:dt.Rows[0]["domainname"].ToString()%>\<%:dt.Rows[0]["username"].ToString() %> from group <%:dt.Rows[0]["groupname"].ToString() %>
                <%}
               break;
                case "quickfixengineering":
                     dt = DB.ExecuteDataset("Select tblQuickFixEngineeringhist.AssetID,   tblQuickFixEngineeringuni.Description, tblQuickFixEngineeringuni.HotFixID,   tblQuickFixEngineeringhist.Action From tblQuickFixEngineeringhist Inner Join   tblQuickFixEngineeringuni On tblQuickFixEngineeringhist.QFEID =     tblQuickFixEngineeringuni.QFEID Where tblQuickFixEngineeringhist.Trackercode = @trackercode", DB.NewDBParameter("@trackercode", dr["trackercode"])); if (dt.Rows.Count > 0) {%>
                    <img src="<%=LS.General.PathPrefix()%>images/quickfix.png" hspace="2"  align="absbottom" title="Updates"/>
                    <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>
                    <%:dt.Rows[0]["description"].ToString()%>
                    <%if (Strings.InStr(dt.Rows[0]["description"].ToString(),dt.Rows[0]["hotfixid"].ToString()) == -1)
                      {%><%:dt.Rows[0]["hotfixid"].ToString()%>
                    <%}
              }
               break;
                case "ieactivex":
                     dt = DB.ExecuteDataset("select * from tblieactivexhist where trackercode=@trackercode", DB.NewDBParameter("@trackercode", dr["trackercode"])); 
                     if (dt.Rows.Count > 0)
                     {
                   %>
                <img src="<%=LS.General.PathPrefix()%>images/ieextensions.png" hspace="2"  align="absbottom" title="Active-x controls"/>
                <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>
              <%:dt.Rows[0]["codebase"].ToString()%>
            <%}
              break;
                case "ieextensions":
                     dt = DB.ExecuteDataset("select * from tblIEExtensionshist where trackercode=@trackercode", DB.NewDBParameter("@trackercode", dr["trackercode"]));

                     if (dt.Rows.Count > 0)
                     {
                   %>
                    <img src="<%=LS.General.PathPrefix()%>images/ieextensions.png" hspace="2"  align="absbottom" title="IE Extensions"/>
                    <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>
                    <%:dt.Rows[0]["control"].ToString()%> <%:dt.Rows[0]["Buttontext"].ToString()%>
                <%}
              break;
                case "autorun":
                     dt = DB.ExecuteDataset("SELECT tblAutorunhist.AssetID, tblAutorunhist.Lastchanged, tblAutorunhist.Action,tblAutorunUni.Caption,tblAutorunUni.Command FROM tblAutorunhist INNER JOIN tblAutorunUni ON tblAutorunhist.AutorunUNI = tblAutorunUni.AutorunUNI WHERE  (tblAutorunhist.Trackercode = @trackercode)",DB.NewDBParameter("@trackercode", dr["trackercode"])); if (dt.Rows.Count > 0) {%>
                    <img src="<%=LS.General.PathPrefix()%>images/autorun.png" hspace="2"  align="absbottom" title="Autorun"/>
                    <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>
                    <%:dt.Rows[0]["caption"].ToString()%> <%:dt.Rows[0]["Command"].ToString()%>
                <%}
              break;
                case "shares":
                     dt = DB.ExecuteDataset(
                         "SELECT      tblSharesHist.AssetID, tblSharesHist.Lastchanged, tblSharesHist.Action, tblSharesUni.Caption, tblSharesUni.Name,tblSharesUni.Path, tblSharesUni.Type FROM tblSharesHist INNER JOIN tblSharesUni ON tblSharesHist.ShareUniqueID = tblSharesUni.ShareUniqueID WHERE (tblSharesHist.Trackercode = @trackercode)",DB.NewDBParameter("@trackercode", dr["trackercode"])); if (dt.Rows.Count > 0) {%>
                    <img src="<%=LS.General.PathPrefix()%>images/shares.png" hspace="2"  align="absbottom" title="Shares"/>
                    <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>
                    <%:dt.Rows[0]["name"].ToString()%> <%:dt.Rows[0]["path"].ToString()%>
                <%}
              break;
                case "groups":
                     dt = DB.ExecuteDataset("SELECT tblGroupUni.Name AS Username, tblGroupsHist.Lastchanged, tblGroupsHist.Action FROM tblGroupsHist INNER JOIN tblGroupUni ON tblGroupsHist.GroupID = tblGroupUni.GroupID WHERE (tblGroupsHist.Trackercode = @trackercode)", DB.NewDBParameter("@trackercode", dr["trackercode"])); if (dt.Rows.Count > 0) {%>
                    <img src="<%=LS.General.PathPrefix()%>images/groups.png" hspace="2"  align="absbottom" title="Groups"/>
                    <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>
                    <%:dt.Rows[0]["Username"].ToString()%>
                <%}
              break;
                case "monitor":
                     dt = DB.ExecuteDataset("select * from tblmonitorhist where trackercode=@trackercode", DB.NewDBParameter("@trackercode", dr["trackercode"])); if (dt.Rows.Count > 0) {%>
                    <img src="<%=LS.General.PathPrefix()%>images/monitor.png" hspace="2"  align="absbottom" title="Monitor"/>
                    <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>
                    <%:dt.Rows[0]["monitormodel"].ToString()%> <%:dt.Rows[0]["monitormanufacturer"].ToString()%>
                <%}
              break;
                case "idecontroller":
                     dt = DB.ExecuteDataset("select * from tblidecontrollerhist where trackercode=@trackercode", DB.NewDBParameter("@trackercode", dr["trackercode"])); if (dt.Rows.Count > 0) {%>
                    <img src="<%=LS.General.PathPrefix()%>images/ide.png" hspace="2"  align="absbottom" title="IDE Controller"/>
                    <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>
                    <%:dt.Rows[0]["caption"].ToString()%>
                 <%} 
              break;
                case "physicalmemory":
                     dt = DB.ExecuteDataset("select * from tblphysicalmemoryhist where trackercode=@trackercode", DB.NewDBParameter("@trackercode", dr["trackercode"])); if (dt.Rows.Count > 0) {%>
                    <img src="<%=LS.General.PathPrefix()%>images/memory.png" hspace="2"  align="absbottom" title="Memory"/>
                    <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>
                    <%:dt.Rows[0]["Devicelocator"].ToString() %> <% try{%><%=Math.Truncate(Convert.ToSingle(dt.Rows[0]["Capacity"]) / 1024 / 1024)%> MB<%}catch{}
                }
              break;
                case "physicalmemoryarray":
                     dt = DB.ExecuteDataset("select * from tblphysicalmemoryarrayhist where trackercode=@trackercode", DB.NewDBParameter("@trackercode", dr["trackercode"])); if (dt.Rows.Count > 0) {%>
                <img src="<%=LS.General.PathPrefix()%>images/memory.png" hspace="2"  align="absbottom" title="Memory array"/>
                <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>
                Devices: <%:dt.Rows[0]["Memorydevices"].ToString() %> - <% try{%>MaxCapacity: <%=Math.Truncate(Convert.ToSingle(dt.Rows[0]["MaxCapacity"]) / 1024 / 1024)%> MB<%}catch{}
                }
              break;
                case "iebho":
                     dt = DB.ExecuteDataset("select * from tblIEbhohist where trackercode=@trackercode", DB.NewDBParameter("@trackercode", dr["trackercode"])); if (dt.Rows.Count > 0) {%>
                    <img src="<%=LS.General.PathPrefix()%>images/activex.png" hspace="2"  align="absbottom" title="BHO"/>
                    <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>
                    <%:dt.Rows[0]["control"].ToString()%>
                <%}
              break;
                case "iebars":
                     dt = DB.ExecuteDataset("select * from tblIEbarshist where trackercode=@trackercode", DB.NewDBParameter("@trackercode", dr["trackercode"])); if (dt.Rows.Count > 0) {%>
                    <img src="<%=LS.General.PathPrefix()%>images/activex.png" hspace="2"  align="absbottom" title="IEBAR"/>
                    <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dt.Rows[0]["action"]))%>" width="10" height="10" alt=""/>
                    <%:dt.Rows[0]["control"].ToString()%>
                <%}
              break;

                case "firstseen":%>
                <img src="<%=LS.General.PathPrefix()%>images/history.png" width="16" height="16" hspace="2" align="absbottom" /> First seen 
            <%break;
                 case "processor":%>
                <img src="<%=LS.General.PathPrefix()%>images/processor.png" hspace="2"  align="absbottom" title="Processor"/>
                <img src="<%=LS.General.PathPrefix()%>images/<%:ActionMethods.GetIcon((HistoryAction)Utils.FixDbNull<decimal>(dr["action"]))%>" width="10" height="10" alt=""/>
                <%:dr["item"].ToString().ToLowerInvariant()%>
            <%break;
               default:%><%:dr["item"] %>
             <%break;}%> - <%:((DateTime)dr["lastchanged"]).ToString(LS.User.Current().DateTimeFormat)%></td>
    </tr>
   <%
       oldhour = (DateTime) dr["byhour"];
       oldcomputer = Convert.ToInt32(dr["assetid"]);}%>
 </table>
</asp:Content>
