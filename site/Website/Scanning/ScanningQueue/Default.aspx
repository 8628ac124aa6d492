<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" Inherits="Scanning_ScanningQueue_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Linq" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
<% Response.CacheControl = "no-cache"; Response.AddHeader("Pragma", "no-cache"); Response.Expires = -1; %>
          <title>Scanning Queue | Scanning</title>  
         
         <script type="text/javascript">

             $(document).ready(function () {
                    $("#cont").css("margin-top", $("#selectserverd").height());
                     //set menu act
            $("#navigationLeft a#scanqueue").addClass("active");


                 setInterval(refresh, 5000);
                 
                 <% if (Ipscanp.Rows.Count == 0) { %>$("#ipscanning").hide();<% } %><% if (Windowsscanning.Rows.Count == 0) { %>$("#ActiveWorkg").hide();<% } %><% if (LS.General.ServiceDown(Scanserver)) { %> 
                        $("#ipscanblock").hide();
                        $("#actworkscan").hide();
                        $("#LsAgentScanBlock").hide();
                        $("#AlternativeScansBlock").hide();
                        $("#total").hide();
                        $("#stopped").show();
                 <% } %><% if (!LS.General.ServiceDown(Scanserver)) { %>
                    if($('#btnClearQueue').length == 0) $("#clearQueue").append('<a href="#" id="btnClearQueue" class="btn">Clear queue</a>'); 
                <% } %>

                 $("#btnClearQueue").bind("click", function(e) {
                     
                     CustomConfirmdialog("Are you sure?", function(data){
                         if (data) {
                                 $.ajax({
                                    type: "post",
                                    data: {action: "clearQueue", serverName:"<%: Scanserver %>", type: "6"},
                                    url: "ScanningQueueActions.aspx?server=<%: Scanserver %>",
                                    success: function(response) {$('#btnClearQueue').html('<img src="/img/spinner.gif" height=16 width=16> &nbsp; Clearing queue')}
                                 });
                         }
                     });

                     e.preventDefault();
                 });


             });

             function refresh() {

                 $.get("ScanningQueueActions.aspx?server=<%: Scanserver %>", function (data) {
                     var json = $.parseJSON(data);
                     data = null; //clear 

                     $("#Ipscanproccount").text(json.ipscanproccount[0][0]);
                     $("#Ipscanquecount").text(json.Ipscanquecount[0][0]);
                     $("#ActiveWorkgscanproccount").text(json.ActiveWorkgscanproccount[0][0]);
                     $("#ActiveWorkgscanquecount").text(json.ActiveWorkgscanquecount[0][0]);

                     var rowstrings = "";
                     var i = 0;

                     //ADD ip processing
                     for (i = 0; i < json.Ipscanp.length; i++) {
                         var proc = json.Ipscanp[i][4] == "4";
                         if (proc) rowstrings += "<tr class='scan'>";
                         else rowstrings += "<tr class='lgr'>";
                         if (proc) rowstrings += "<td><img class='scanningIndicator' src='<%= LS.General.PathPrefix() %>images/indicator.gif'/></td>";
                         else rowstrings += "<td><img src='<%= LS.General.PathPrefix() %>images/queue.png'/></td>";
                         rowstrings += "<td>" + $('<div/>').text(json.Ipscanp[i][1]).html() + "</td>";
                         rowstrings += "</tr>";
                         $("#ipscanning").show();
                     }
                     if ((parseInt(json.Ipscanquecount[0][0]) + parseInt(json.ipscanproccount[0][0])) > json.Ipscanp.length)
                         rowstrings += " <td colspan='2' style='text-align: center;'> ... </td>";
                     $("#ipscanning tbody tr").remove();
                     $("#ipscanning tbody").append(rowstrings);
                     if (json.Ipscanp.length == 0) $("#ipscanning").hide();

                     rowstrings = "";
                     //ACTIVE SCAN + WORKGROUPSCAN
                     for (i = 0; i < json.Windowsscanning.length; i++) {
                         proc = json.Windowsscanning[i][4] == "2";
                         if (proc) rowstrings += "<tr class='scan'>";
                         else rowstrings += "<tr class='lgr'>";


                         
                         if (proc) rowstrings += "<td><img class='scanningIndicator' src='<%= LS.General.PathPrefix() %>images/indicator.gif'/></td>";
                         else rowstrings += "<td><img src='<%= LS.General.PathPrefix() %>images/queue.png'/></td>";
                         rowstrings += "<td>" + $('<div/>').text(json.Windowsscanning[i][1]).html(); + "</td>";
                         rowstrings += "</tr>";
                         $("#ActiveWorkg").show();
                     }
                     if ((parseInt(json.ActiveWorkgscanquecount[0][0]) + parseInt(json.ActiveWorkgscanproccount[0][0])) > json.Windowsscanning.length)
                         rowstrings += " <td colspan='2' style='text-align: center;'> ... </td>";

                     $("#ActiveWorkg tbody tr").remove();
                     $("#ActiveWorkg tbody").append(rowstrings);

                     if (json.Windowsscanning.length == 0) $("#ActiveWorkg").hide();

                    <% if (ShowMoreQueues) { %>
                         // LsAgent & LsPush
                         rowstrings = "";
                         for (i = 0; i < json.LsAgentAndPush.length; i++) {
                            rowstrings += "<tr class='scan'>";
                            rowstrings += "<td><img class='scanningIndicator' src='<%= LS.General.PathPrefix() %>images/indicator.gif'/></td>";
                            rowstrings += "<td>" + $('<div/>').text(json.LsAgentAndPush[i][1]).html(); + "</td>";
                            rowstrings += "</tr>";
                         }

                         $("#LsAgentWorking tbody tr").remove();
                         $("#LsAgentWorking tbody").append(rowstrings);
                         if (json.LsAgentAndPush.length == 0) {
                             $("#LsAgentWorking").hide();
                         }
                         else {
                             $("#LsAgentWorking").show();
                         }
                         $('#LsAgentAndPushProcessing').text(json.LsAgentAndPush.length);

                         // Alternative scans
                         rowstrings = "";
                         for (i = 0; i < json.AlternativeScans.length; i++) {
                             rowstrings += "<tr class='scan'>";
                             rowstrings += "<td><img class='scanningIndicator' src='<%= LS.General.PathPrefix() %>images/indicator.gif'/></td>";
                             rowstrings += "<td>" + $('<div/>').text(json.AlternativeScans[i][1]).html(); + "</td>";
                             rowstrings += "</tr>";
                         }

                         $("#AlternativeScansWorking tbody tr").remove();
                         $("#AlternativeScansWorking tbody").append(rowstrings);
                         if (json.AlternativeScans.length == 0) {
                             $("#AlternativeScansWorking").hide();
                         }
                         else {
                             $("#AlternativeScansWorking").show();
                         }
                         $('#AlternativeScansProcessing').text(json.AlternativeScans.length);
                     <% } %>

                     //SET serverstatus
                     if (json.serverstat[0][0] == "1") {
                         $("#serverstatus img").attr("src", "<%= LS.General.PathPrefix() %>images/ok.png");
                         $("#serverstatus span.scstat").removeClass("red");
                         $("#serverstatus span.scstat").text("Scanserver '<%: Scanserver %>' is running");
                     } else {
                         $("#serverstatus img").attr("src", "<%= LS.General.PathPrefix() %>images/nok.png");
                         $("#serverstatus span.scstat").addClass("red");
                         $("#serverstatus span.scstat").text("Scanserver '<%: Scanserver %>' is down");
                     }
                     $("#totalscanned").text(json.totalscanned[0][0]);
                     $("#Servicestarted").text(json.servicestarted[0][0]);
                     $("#Servicestopped").text(json.servicestopped[0][0]);
                    



                     //if server down-> hide queue
                     
                     if(json.serverstat[0][0] != "1") {
                         $("#ipscanblock").hide();
                         $("#actworkscan").hide();
                         $("#LsAgentScanBlock").hide();
                         $("#AlternativeScansBlock").hide();
                         $("#total").hide();
                         $("#stopped").show();
                     }else {
                         $("#ipscanblock").show();
                         $("#actworkscan").show();
                         <% if (ShowMoreQueues) { %>
                             $("#LsAgentScanBlock").show();
                             $("#AlternativeScansBlock").show();
                         <% } %>
                         $("#total").show();
                         $("#stopped").hide();
                     }

                     if (json.ClearQueue != '1') {
                         $('#btnClearQueue').html('Clear queue');
                     } else {
                         $('#btnClearQueue').html('<img src="/img/spinner.gif" height=16 width=16> &nbsp; Clearing queue');
                     }

                     //clear
                     rowstrings = null;
                     json = null;
                     data = null;

                 });


             }
         </script>
         <style type="text/css">
             .red {
                 color: var(--text-danger);
             }
             .scantable {
                 table-layout: fixed;
                 width: 400px;
                
             }
             .scantable td {
                 overflow: hidden;
                 
             }
   
             .scantable th:nth-child(1) {
                 width: 20px;
             }
             
         </style>
</asp:Content>

<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">
    <%= new LS.CustomControls.LsConfigBarControl(){Title = "Miletra Scan status", OnlineHelp = "https://community.example/t5/scanning-your-network/viewing-and-clearing-your-scanning-queue/ta-p/64315", Top = true} %>

    <% if (Servers.Rows.Count > 1) { %>

        <div class="scanningblock" style="width: 100%">
            <div id="SelectServerTab" style="width: 100%;">
            <div id="MainContent_Div1">
               <div id="menuheader">
               <div>
                    <%= new LS.CustomControls.LsTabsControl(){ID = "selectserverd", Selected = Scanserver, CustomStyle = "float: left; margin-bottom: 2px;", Names = Servers.AsEnumerable().Select(x => x.Field<string>("Servername")).ToList(), Links = Servers.AsEnumerable().Select(x => LS.General.PathPrefix() + "Scanning/ScanningQueue/Default.aspx?server=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))).ToList(), Icons = new System.Collections.Generic.List<string>(){"server.png"}} %>
                </div>
                <div class="clearall"></div>
            </div>        
      </div> 
    </div>
    </div><br class="clear"/><br />
    
    
    <% } %>  
    
        <div id="cont" class="content">
            

        
        <div id="serverstatus" style="padding-bottom:4px;">
          <% if (LS.General.ServiceDown(Scanserver)) { %>
            <img src="<%= LS.General.PathPrefix() %>images/nok.png" alt="nok" /> <span class="scstat red" ><b>Scanserver '<%: Scanserver %>' is down</b></span>
        <% } else { %>
           <img src="<%= LS.General.PathPrefix() %>images/ok.png" alt="ok" /> <span class="scstat" >Scanserver '<%: Scanserver %>' is running</span>
          
          <% } %><br />
          
          <div id="details">
<div id="total" style="padding-bottom:2px;padding-top:2px;">Total  scans: <span id="totalscanned"><%: Serverinfo["Computerscanned"] %></span> </div>
<div id="start" >Scan service started: <span id="Servicestarted"><% try { %><%= ((DateTime)Serverinfo["Servicestarted"]).ToString(LS.User.Current().DateTimeFormat) %><% } catch { } %></span> </div>

<div id="stopped" style="display: none;">Scan service stopped: <span id="Servicestopped" class="rred"><% try { %><%= ((DateTime)Serverinfo["Servicelastpolled"]).ToString(LS.User.Current().DateTimeFormat) %><% } catch { } %></span> </div>

</div>

</div>
<br/>
        <div id="clearQueue">
            <% if (!LS.General.ServiceDown(Scanserver)) { %> 
                <a href="#" id="btnClearQueue" class="btn">Clear queue</a>
             <% } %>
         </div>
         
         <div id="ipscanblock" style="float: left; width: 400px;">
            <h5><b>IP Scanning</b></h5>
            <p>
               Processing :&nbsp;&nbsp;<span id="Ipscanproccount"><%: Ipscanproc %></span><br />
               In queue :&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<span id="Ipscanquecount"><%= Ipscanp.Rows.Count - Ipscanproc %></span><br />
            </p>
            <div>
                <table class="configtable scantable" id="ipscanning" cellspacing="0" cellpadding="0" width="400" >
                <thead>
                    <tr>
                        <th></th>
                        <th>Target</th>
                        
                    </tr>
                </thead>
                <tbody>
                 <%
                     int e = 50;
                     if (e > Ipscanp.Rows.Count) e = Ipscanp.Rows.Count;
                     for (int i = 0; i < e; i++)
                     {
                         bool ac = Ipscanp.Rows[i]["ScanType"].ToString() == "4";
                 %>
  
                <tr class="<% if (ac) { %>scan<% } else { %>lgr<% } %>" >
                     <td width="16"><% if (ac) { %>
                     <img class="scanningIndicator" src="<%= LS.General.PathPrefix() %>images/indicator.gif"/>
                     <% } else { %>
                     <img src="<%= LS.General.PathPrefix() %>images/queue.png"/>
                     <% } %></td>

                  <td><%: Ipscanp.Rows[i]["target"] %></td>
                   
                </tr>
                <% } %><% if (e == 50) { %>
                <tr>
                    <td colspan="2" style="text-align: center;"> ... </td>
                </tr>
                <% } %>

             </tbody>
         </table> 

            </div>
     
         
   </div>
   <br/>
           <div id="actworkscan" style="float: left; padding-left: 25px; width: 400px;">
            <h5><b>Windows computer scanning</b></h5>
            
            <p>
               Processing :&nbsp;&nbsp;<span id="ActiveWorkgscanproccount"><%= Windowsscanproc %></span><br />
               In queue :&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<span id="ActiveWorkgscanquecount"><%= Windowsscanning.Rows.Count - Windowsscanproc %></span><br />
            </p>
            <div>
                <table class="configtable scantable" id="ActiveWorkg" cellspacing="0" cellpadding="0">
                <thead>
                    <tr>
                        <th></th>
                        <th>Target</th>
                    </tr>
                </thead>
                <tbody>
                 <%
                     e = 50;
                     if (e > Windowsscanning.Rows.Count) e = Windowsscanning.Rows.Count;
                     for (int j = 0; j < e; j++)
                     {
                         bool ad = Windowsscanning.Rows[j]["ScanType"].ToString() == "2";
                 %>
  
                <tr class="<% if (ad) { %>scan<% } else { %>lgr<% } %>" >
                    
                    <td width="16"><% if (ad) { %>
                    <img class="scanningIndicator" src="<%= LS.General.PathPrefix() %>images/indicator.gif"/>
                    <% } else { %>
                   <img src="<%= LS.General.PathPrefix() %>images/queue.png"/>
                    <% } %></td>
                    
                  <td><%: Windowsscanning.Rows[j]["target"] %></td>
                </tr>
                <% } %><% if (e == 50) { %>
                <tr>
                    <td colspan="2" style="text-align: center;"> ... </td>
                </tr>
                <% } %>

             </tbody>
         </table> 

        </div>
   </div>

    <div id="LsAgentScanBlock" style="float: left; padding-left: 25px; width: 400px; <% if (!ShowMoreQueues) { %>display: none;<% } %>">
        <h5 style="margin-top: 5px;"><b>LsAgent / LsPush</b></h5>
        <p>
        Processing :&nbsp;&nbsp;<span id="LsAgentAndPushProcessing"><%: LsAgentAndPush.Rows.Count %></span><br />
        <span>&nbsp;</span><br />
        </p>
            <div>
                <table class="configtable scantable" id="LsAgentWorking" cellspacing="0" cellpadding="0" width="400" <% if (LsAgentAndPush.Rows.Count == 0) { %>style="display: none;"<% } %>>
                <thead>
                    <tr>
                        <th></th>
                        <th>Target</th>
                    </tr>
                </thead>
                <tbody>
                    <%
                        e = 50;
                        if (e > LsAgentAndPush.Rows.Count) e = LsAgentAndPush.Rows.Count;
                        for (int k = 0; k < e; k++)
                        {
                    %>
                        <tr class="scan" >
                            <td width="16"><img class="scanningIndicator" src="<%= LS.General.PathPrefix() %>images/indicator.gif"/></td>
                            <td><%: LsAgentAndPush.Rows[k]["target"] %></td>
                        </tr>
                    <% } %>
                </tbody>
            </table> 
        </div>      
    </div>

    <div id="AlternativeScansBlock" style="float: left; padding-left: 25px; width: 400px; <% if (!ShowMoreQueues) { %>display: none;<% } %>">
        <h5 style="margin-top: 5px;"><b>Indirect scans</b></h5>
        <p>
        Processing :&nbsp;&nbsp;<span id="AlternativeScansProcessing"><%: AlternativeScans.Rows.Count %></span><br />
        <span>&nbsp;</span><br />
        </p>
            <div>
                <table class="configtable scantable" id="AlternativeScansWorking" cellspacing="0" cellpadding="0" width="400" <% if (AlternativeScans.Rows.Count == 0) { %>style="display: none;"<% } %>>
                <thead>
                    <tr>
                        <th></th>
                        <th>Target</th>
                    </tr>
                </thead>
                <tbody>
                    <%
                        e = 50;
                        if (e > AlternativeScans.Rows.Count) e = AlternativeScans.Rows.Count;
                        for (int l = 0; l < e; l++)
                        {
                    %>
                        <tr class="scan" >
                            <td width="16"><img class="scanningIndicator" src="<%= LS.General.PathPrefix() %>images/indicator.gif"/></td>
                            <td><%: AlternativeScans.Rows[l]["target"] %></td>
                        </tr>
                    <% } %>
                </tbody>
            </table> 
        </div>      
    </div>

</div>
        
        

</asp:Content>
