<%@ Page Title="" Language="C#" MasterPageFile="~/Software/Software.master" AutoEventWireup="true"
    Inherits="Software_licenses_SQLLicenses" %>
<%@ Import Namespace="System.Data" %>


<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
<title>Software License Tracking | Software</title>
<script type="text/javascript">
    
    window.tables = new Array();
    $(document).ready(function () {
        $("#navigationLeft a.licensetrackSQL").addClass("active");
        $(document).off('click', 'td.date');
        $(document).on('click', 'td.date', function () {
            var element = $(this);
            element.find('label').remove();
            setTimeout(function () {
                element.find('label').remove();
                element.find('input').off('blur');
                element.find('input').attr('type', 'text').attr('id', 'tempdatepicker').addClass('datepicker').datepicker({ dateFormat: '<%=LS.User.Current().JDateFormat %>', onSelect: function () { element.find('input').submit(); }, firstDay: '<%= LS.User.Current().Firstdayofweek %>' });
                element.find('input').datepicker('show');
            }, 50);
        });

        $("#SqlServerDetails").css("width", ($("#contentSite").width() - $(".tblscroll").width() - 30) + "px");

        $('#TabSQL_information a').attr('href', $('#TabSQL_information a').attr('href') + '&id=' + $('#tblsqllicenses tbody tr:first-child td:nth-child(3)').html());

        window.selectedtabsql = -1;
        //set menu act
        $("#navigationLeft a.licensetrack").addClass("active");

        window.tables = MakeConfigtablesArray(".configtable", "LicenseActions.aspx");

        /* BEGIN SQL SERVER LICENSES */
        //TABS
        var tabssql = $("#SqlServerDetails").tabs({
            ajaxOptions: {
                error: function (xhr, status, index, anchor) {

                    //$(anchor.hash).html("<span class='error'>error: loading tab</span>");
                }
            },
            selected: window.selectedtabsql,
            cache: false,
            spinner: "loading details...",
            select: function (event, ui) {
                window.selectedtabsql = ui.index;
            },
            load: function (event, ui) {
                $(".ui-tabs-hide").empty();
                $(window).trigger('resize');
            } //Clear tab after deselect! post form ID fix
        });

        //Tabs - load
        $(document).on('click', '#tblsqllicenses tbody tr td:not(:last-child)', function (event) {

            $("#tblsqllicenses .selectedrow").removeClass("selectedrow");
            $(this).parent().addClass("selectedrow");
            var id = $(this).parent().find("td[axis='LicenseID']").html();

            $("#SqlServerDetails ul li:nth-child(1) a").prop("href", "LicenseActions.aspx?action=getsqlinfo&id=" + id);
            $("#SqlServerDetails ul li:nth-child(2) a").prop("href", "LicenseActions.aspx?action=getsqlservers&id=" + id);
            $("#SqlServerDetails ul li:nth-child(3) a").prop("href", "LicenseActions.aspx?action=getsqlorders&id=" + id);
            $("#SqlServerDetails ul li:nth-child(4) a").prop("href", "LicenseActions.aspx?action=getsqldocs&id=" + id);
            if (window.selectedtabsql == -1) window.selectedtabsql = 0;

            if (window.selectedtabsql == -1) window.selectedtabsql = 0;
            //tabssql.tabs("select", window.selectedtabsql);

            tabssql.tabs("option", "active", 0);
            tabssql.tabs("load", 0);
            tabssql.tabs("refresh");

            var title = $(this).closest("tr").find("td[axis='Name']").text();
            if ($(this).closest("tr").find("td[axis='Name']").find("form").length == 1) title = $(this).closest("tr").find("td[axis='Name']").find("input").val();

            $("#SqlServerDetailsTitle").text(title);

        });
        
        $("#SqlServerDetails").css("display", "");

        $(window).resize(function () {
            $("#SqlServerDetails").css("width", ($("#contentSite").width() - $(".tblscroll").width() - 30) + "px");
        });

        $('#tblsqllicenses tbody tr:first-child td:first-child').click();
    });
</script>
<style type="text/css">
        
    .ui-tabs {
        min-height: 300px; /*FLASH TAB FIX*/
        
        width: 530px;
        float: left;
        overflow: auto;
    }
    .ui-tabs .configtable 
    {
        table-layout: fixed;
   
    }
    .ui-tabs .configtable td {
             overflow: hidden;
        text-overflow: ellipsis;
        white-space: nowrap;   
    }
     .ui-tabs .configtable th 
     {
          overflow: hidden;
        text-overflow: ellipsis;
        white-space: nowrap;   
     }
    
    
    #editlicenses tr td img {
        cursor: pointer;
    }   
    #tbloslicenses tr td img {
        cursor: pointer;
    } 
    #tblsqllicenses tr td img {
        cursor: pointer;
    } 
    #licensetitle {
        height: 25px;
        margin: 0px;       
        white-space: nowrap;
        padding: 0px;
    } 
    #Osdetailstitle {
       height: 25px;
        margin: 0px;      
        padding: 0px; 
        white-space: nowrap;
    }
    #SqlServerDetailsTitle {
        height: 25px;
        margin: 0px;      
        padding: 0px; 
        white-space: nowrap;
    }
    
    .tblscroll 
    {
        
        margin-top: 48px;
        height: 450px;
         width: 306px;
        overflow-y: scroll;
        overflow-x: hidden;
        float: left;        
        border-top: 1px solid #B6B6B6;
        border-bottom: 1px solid #B6B6B6;
        background-repeat: no-repeat;
   
        
    }
    .tblscroll table 
    {
       border: none;       
       overflow: hidden;
       table-layout: fixed;           
    }      
    .tblscroll table th
    {
        border-top: 0px;
    }      
        
        .tblscroll table td
    {        
        overflow: hidden;
        text-overflow: ellipsis;
        white-space: nowrap;   
    }
    /*TABS*/
    
    .content .ui-tabs {
        border: none;
   
        padding: 0px;
    }    
    .content .ui-tabs-panel {
        padding: 6px;
        overflow-y: auto;
        height: 439px;
        border: none;
        border-top: 1px solid #B6B6B6;
        border-bottom: 1px solid #B6B6B6;
        border-bottom-right-radius: 0px;
        border-bottom-left-radius: 0px;
             border-bottom-left-radius: 0px;
        border-bottom-right-radius: 0px;
    }    
    .content .ui-widget-header 
    {
        background: none;
        border: none;       
    }
    .content .ui-widget-header li{
        height: 18px;
    }
     .content .ui-widget-header li a
     {
         padding: 2px;
         padding-left: 5px;
         padding-right: 5px;
          height: 5px;
         font-style: normal;
         font-weight: normal;
     }    
     
     .ui-tabs-nav li a
     {
        outline:none;
     } 
     
     .content table tr th, .content table tr td
     {
        white-space: nowrap;   
     }
     #contentSite 
     {
        padding-left: 0px!important;
        padding-bottom: 0px;
        margin-bottom: 0px;
     }
     
</style>

</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">
    
<div style="padding-left: 10px;">
    <%= new LS.CustomControls.LsConfigBarControl() { Title = "SQL Licenses" } %>
<div class="content">
    <div style="position: absolute;margin: 0 0 0 10px;">
       <a href="<%= LS.General.PathPrefix() %>Software/licenses/LicenseActions.aspx?action=addsqllicense&id=-1" title="add Server Group" class="btn AddForm" rel="tblsqllicenses"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add new Server Group</a>
        &nbsp;  <a href="<%= LS.General.PathPrefix() %>Software/licenses/licensecalcSQL.aspx" title="License report" class="btn" ><img src="<%= LS.General.PathPrefix() %>images/license.png" width="16" height="16" />&nbsp;License report</a>
     </div>
       <div class="tblscroll" >
        <table id="tblsqllicenses" width="290" cellspacing="0" cellpadding="0" class="configtable editabletable selectable">
                <thead>
                    <tr>
                        <th width="16"></th>
                        <th width="213">Server Group Name</th>
                        <th class="dummy"></th>
                        <th width="16"></th>
                    </tr>
                </thead>
                <tbody>
    <%
        foreach (DataRow row in TblSQLLicenses.Rows)
        {
             %>
        <tr>
            <td width="16"><img src="<%= LS.General.PathPrefix() %>images/license.png" width="16" height="16" alt=""/></td>
            <td class="required" axis="Name"><%=HttpUtility.HtmlEncode(row["Name"]) %></td>
            <td class="dummy" axis="LicenseID"><%=HttpUtility.HtmlEncode(row["LicenseID"]) %></td>
            <td style="text-align: center;" width="16"><a href="#" rel="delsqllicense" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16" alt=""/></a></td>
        </tr>
    <%
        } %>

        <tr class="dummy">
            <td width="16"><img src="<%= LS.General.PathPrefix() %>images/license.png" width="16" height="16" alt=""/></td>
            <td class="required" axis="Name"></td>
            <td class="dummy" axis="LicenseID"></td>
            <td style="text-align: center;" width="16"><a href="#" rel="delsqllicense" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16" alt=""/></a></td>
        </tr>

        </tbody>
        </table>
        
        </div>
        
<div id="SqlServerDetails" style="display: none;" class="ui-tabs">
    <h3 id="SqlServerDetailsTitle">&nbsp;</h3>
    <ul>
        <li id="TabSQL_information"><a href="<%=LS.General.PathPrefix() %>Software/licenses/LicenseActions.aspx?action=getsqlinfo">Information</a></li>
        <li id="Li6"><a href="<%= LS.General.PathPrefix() %>Software/licenses/LicenseActions.aspx?action=getsqlservers">Servers</a></li>
        <li id="Li7"><a href="<%= LS.General.PathPrefix() %>Software/licenses/LicenseActions.aspx?action=getsqlorders">Orders</a></li>
        <li id="Li8"><a href="<%= LS.General.PathPrefix() %>Software/licenses/LicenseActions.aspx?action=getsqldocs">Docs</a></li>
    </ul>
</div>     
        
        

    
<br  class="clear"/>
</div>

</div>
</asp:Content>
