<%@ Page Language="C#" MasterPageFile="~/asset.master" AutoEventWireup="true" Inherits="hardware" Title="" EnableViewState="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Globalization" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<asp:Content ContentPlaceHolderID="assethead" ID="head" runat="server">
    <%
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewHardwareConfiguration);
%>
    <style type="text/css">
        .hardwareIframe {
            width: 100%;
            height: 100%;
            border: none;
            margin-left: -1px;
        }
        .lowestPerformanceScore {
            background-color: var(--surface-muted-overlay);
        }
        #performanceInfoTotal div {
            margin: 0 auto;
            background: url('<% = LS.General.PathPrefix() %>images/performanceBG.png');
            width: 50px;
            height: 66px;
            margin-top: 12px;
            border-radius: 10px;
            <% if (!LS.User.Current().DarkMode) { %>
                box-shadow: 4px 4px 5px #aaa;
            <% } %>
        }
    </style>
    <script type="text/javascript">
        $(document).ready(function () {
            var popupTable2Links = $('.menupopuptbl2 a');
            if (popupTable2Links.filter(function () { return $(this).text() === 'Modem' }).length === 0) {
                $('#assetDeviceModem').hide();
            }
            if (popupTable2Links.filter(function () { return $(this).text() === 'Tape' }).length === 0) {
                $('#assetDeviceTape').hide();
            }
            if (popupTable2Links.filter(function () { return $(this).text() === 'Pcmcia' }).length === 0) {
                $('#assetHardwarePcmia').hide();
            }
            if (popupTable2Links.filter(function () { return $(this).text() === 'Portable battery' }).length === 0) {
                $('#assetHardwarePortableBattery').hide();
            }
            if (popupTable2Links.filter(function () { return $(this).text() === 'Serial port' }).length === 0) {
                $('#assetHardwareSerialport').hide();
            }
            if (popupTable2Links.filter(function () { return $(this).text() === 'Infrared' }).length === 0) {
                $('#assetHardwareInfrared').hide();
            }
            if (popupTable2Links.filter(function () { return $(this).text() === 'Battery' }).length === 0) {
                $('#assetHardwareBattery').hide();
            }
            if (popupTable2Links.filter(function () { return $(this).text() === 'Parallel port' }).length === 0) {
                $('#assetHardwareParallelport').hide();
            }

            $(window).trigger('resize');
        });

        $(window).resize(function () {
            $('.hardwareIframe').css('height', (parseInt($(window).height()) - 265 + 'px'));
        });
    </script>
</asp:Content>
<asp:Content ContentPlaceHolderID="assetdetail" ID="body" runat="server">
    <%
        string caption = "";
        DataTable dt = null;
        DataTable dt3 = null;
        DataTable dtWaitdays3 = null;

        if (Request["cfgname"] != null)
        {
            if (Request["subdet"] == "Printers")
            {
                dt3 = DB.ExecuteDataset(@"SELECT 
	                                                        TsysWaittime.CFGname,
	                                                        TsysWaittime.Waitdays,
                                                            TsysWaittime.Mode,
	                                                        TsysLastscan.Lasttime, 
	                                                        TsysLastscan.Scantime  
                                                        FROM TsysWaittime
                                                        LEFT OUTER JOIN TsysLastscan ON TsysWaittime.CFGCode = TsysLastscan.CFGcode
                                                        WHERE (TsysLastscan.AssetID = @AssetID OR TsysLastscan.AssetID IS NULL) AND (TsysWaittime.CFGname = 'PRINTERS' OR TsysWaittime.CFGname = 'PRINTERDRIVERS')
                                                        ORDER BY CFGname DESC", true, DB.NewDBParameter("@AssetID", Request["assetid"]));
            }
            else
            {
                dt = DB.ExecuteObject("web50getScantime", true, DB.NewDBParameter("@comp", Request["assetid"]), DB.NewDBParameter("@CFGNAME", Request["cfgname"]));
                dtWaitdays3 = DB.ExecuteDataset("SELECT Waitdays, mode FROM TsysWaittime WHERE (CFGname = @CFGNAME)", true, DB.NewDBParameter("@CFGNAME", Request["cfgname"]));
            }
        }

        var ds = new DataTable();
        try
        {
            if (System.Text.RegularExpressions.Regex.IsMatch(Request["subdet"] ?? "", "^[A-Za-z0-9_]*$"))
            {
                ds = DB.ExecuteObject("Web50hw" + Request["subdet"], true, DB.NewDBParameter("@AssetID", Request["assetid"]));
            }
        }
        catch { }

        var ds2 = new DataTable();

        if (Request["subdet"] == "shares")
        {
            try
            {

                ds2 = DB.ExecuteObject("Web50hwSharePermissions", true, DB.NewDBParameter("@AssetID", Request["assetid"]));

            }
            catch { }
        }
    %>

    <table width="100%" border="0" cellspacing="0" cellpadding="0">
        <%
            var getParams = "&win=" + HttpUtility.UrlEncode(Request["win"]) + "&vm=" + HttpUtility.UrlEncode(Request["vm"]) + "&showAzure=" + HttpUtility.UrlEncode(Request["showAzure"]) + "&fromhardwarepage=1&showAws=" + HttpUtility.UrlEncode(Request["showAws"]);
        %>
    
        <tr>
            <td>
                <table width="100%" border="0" cellpadding="0" cellspacing="0" class="compmenu">
                    <tr>
                        <td>
                           <% Server.Execute(LS.General.PathPrefix() + "HardwareConfigMenu.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&maindet=" + HttpUtility.UrlEncode(Request["maindet"]) + getParams); %>
                        </td>
                    </tr>
                </table>
                <table width="100%" border="0" cellpadding="0" cellspacing="1" class="lijntje">
                    <%
                        string maindet;
                        if (Request["maindet"] == "")
                        {
                            maindet = "userinfo";
                        } 
                        else
                        {
                            maindet = Request["maindet"];
                        }
                        
                        string href = LS.General.PathPrefix() + "hardware.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&maindet=" + HttpUtility.UrlEncode(maindet);

                        switch (maindet)
                        {
                            case "userinfo":
                    %>
                    <tr>
                        <td align="left" valign="top">  
                            <table border="0" cellpadding="1" cellspacing="2">
                                <tr>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/logoninfo.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;subdet=logoninfo&amp;Title=User info : Last logon<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("logoninfo")%>">Last logon</a></td>
                                    <td><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/user.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=users&amp;subdet=users&amp;Title=User info : Defined users<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("users")%>">Users</a></span><a href="<% = LS.General.PathPrefix()%>hardware.aspx?AssetID=<%=HttpUtility.UrlEncode(Request["assetid"])%>&amp;maindet= &amp;item=hardware" class="<%=LS.General.getSubclass("hardware")%>"></a></td>
                                    <td><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/groups.png" width="16" height="16" hspace="2" align="absbottom" /></span><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=groups&amp;subdet=groups&amp;Title=User info : Defined groups<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("groups")%>">Groups</a><a href="<% = LS.General.PathPrefix()%>hardware.aspx?AssetID=<%=HttpUtility.UrlEncode(Request["assetid"])%>&amp;maindet=installation&amp;item=hardware" class="<%=LS.General.getSubclass("installation")%>"></a></td>
                                    <td><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/users.png" width="16" height="16" hspace="2" align="absbottom" /></span><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=usersingroup&amp;subdet=useringroups&amp;Title=User info : Users in windows groups<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("useringroups")%>">Users in groups</a><a href="<% = LS.General.PathPrefix()%>hardware.aspx?AssetID=<%=HttpUtility.UrlEncode(Request["assetid"])%>&amp;maindet=configuration&amp;item=hardware" class="<%=LS.General.getSubclass("configuration")%>"></a></td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                    <%
                        break;

                    case "devices":
                    %>
                    <tr>
                        <td align="left" valign="top">
                            <table border="0" cellpadding="1" cellspacing="2">
                                <tr>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/pointing.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=pointing&amp;subdet=Pointing&amp;long=1&amp;title=Hardware : Pointing device<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Pointing")%>">Mouse</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/keyboard.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Keyboard&amp;subdet=Keyboard&amp;long=1&amp;title=Hardware : Keyboard<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Keyboard")%>">Keyboard</a></td>
                                    <td><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/printers.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Printers&amp;subdet=Printers&amp;title=Hardware : Printer<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Printers")%>">Printer</a></span></td>
                                    <td id="assetDeviceTape"><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/tape.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Tape&amp;subdet=Tape&amp;long=1&amp;title=Hardware : Tape<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Tape")%>">Tape</a></span></td>
                                    <td id="assetDeviceModem">
                                        <img src="<% = LS.General.PathPrefix()%>images/modem.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=potsmodem&amp;subdet=Modem&amp;long=1&amp;title=Hardware : Modem<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Modem")%>">Modem</a></td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                    <%
                        break;

                    case "disk":
                    %>
                    <tr>
                        <td align="left" valign="top">
                            <table border="0" cellpadding="1" cellspacing="2">
                                <tr>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/drives.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=harddisk&amp;subdet=Drives&amp;Title=Windows : Harddisk<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Drives")%>">Harddisk</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/diskpartition.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Diskpartition&amp;subdet=Diskpartition&amp;long=1&amp;Title=Configuration : Disk partition<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Diskpartition")%>">Partitions</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/drives.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Volume&amp;subdet=Volume&amp;Title=Windows : Volumes<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Volume")%>">Volumes</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/ide.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=IDECONTROLLER&amp;subdet=IDE&amp;long=1&amp;title=Hardware : IDE<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("IDE")%>">IDE</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/drives.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Floppy&amp;subdet=Floppy&amp;long=1&amp;title=Hardware : Diskdrive<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Floppy")%>">Diskdrive</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/cdrom.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Cdrom&amp;subdet=Cdrom&amp;long=1&amp;title=Hardware : CDrom<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Cdrom")%>">CDrom</a></td>
                               </tr>
                            </table>
                        </td>
                    </tr>
                    <%
                        break;

                    case "hardware":
                    %>
                    <tr>
                        <td align="left" valign="top">
                            <table border="0" cellpadding="1" cellspacing="2">
                                <tr>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/systemproduct.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=COMPSYSPROD&amp;subdet=SystemProduct&amp;long=1&amp;title=Hardware : System product<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("SystemProduct")%>">System product</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/processor.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Processor&amp;subdet=Processor&amp;long=1&amp;title=Hardware : Processor<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Processor")%>">Processor</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/baseboard.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Baseboard&amp;subdet=Baseboard&amp;long=1&amp;title=Hardware : Baseboard<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Baseboard")%>">Baseboard</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/scsi.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Scsi&amp;subdet=Scsi&amp;long=1&amp;title=Hardware : SCSI<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Scsi")%>">Scsi</a></td>
                                    <td id="assetHardwarePcmia">
                                        <img src="<% = LS.General.PathPrefix()%>images/pcmcia.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Pcmcia&amp;subdet=Pcmcia&amp;long=1&amp;title=Hardware : PCMCIA<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Pcmcia")%>">Pcmcia</a></td>
                                    <td id="assetHardwarePortableBattery">
                                        <img src="<% = LS.General.PathPrefix()%>images/PortableBattery.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=PortableBattery&amp;subdet=PortableBattery&amp;long=1&amp;title=Hardware : Portable battery<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("PortableBattery")%>">Port. battery</a></td>
                                    <td id="assetHardwareSerialport"><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/serialport.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Serialport&amp;subdet=Serialport&amp;long=1&amp;title=Hardware : Serial port<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Serialport")%>">Serial port</a></span></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/bios.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Bios&amp;subdet=Bios&amp;long=1&amp;title=Hardware : Bios<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Bios")%>">Bios</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/memory.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Memory&amp;subdet=Memory&amp;long=1&amp;title=Hardware : Memory<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Memory")%>">Memory</a></td>
                                </tr>
                                <tr>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/chassis.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=SYSTEMENCLOSURE&amp;subdet=Chassis&amp;long=1&amp;title=Hardware : System chassis<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Chassis")%>">System chassis</a><span class="small"></span></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/onboard.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=ONBOARDDEVICE&amp;subdet=Onboard&amp;long=1&amp;title=Hardware : Onboard<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Onboard")%>">Onboard</a><span class="small"></span></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/sound.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Sound&amp;subdet=Sound&amp;long=1&amp;title=Hardware : Sound<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Sound")%>">Sound</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/usb.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=USBCONTROLLER&amp;subdet=Usb&amp;long=1&amp;title=Hardware : USB<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Usb")%>">Usb</a></td>
                                    <td id="assetHardwareInfrared">
                                        <img src="<% = LS.General.PathPrefix()%>images/infrared.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Infrared&amp;subdet=Infrared&amp;long=1&amp;title=Hardware : Infrared<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Infrared")%>">Infrared</a></td>
                                    <td id="assetHardwareBattery">
                                        <img src="<% = LS.General.PathPrefix()%>images/battery.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Battery&amp;subdet=Battery&amp;long=1&amp;title=Hardware : Battery<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Battery")%>">Battery</a></td>
                                    <td id="assetHardwareParallelport"><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/parallelport.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Parallelport&amp;subdet=Parallelport&amp;long=1&amp;title=Hardware : Parallel port<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Parallelport")%>">Par. port</a></span></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/bus.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Bus&amp;subdet=Bus&amp;title=Hardware : Bus<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Bus")%>">Bus</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/memoryarray.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=MemoryArray&amp;subdet=MemoryArray&amp;long=1&amp;title=Hardware : MemoryArray<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("MemoryArray")%>">Mem. Array</a></td>
                                </tr>
                                <tr>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/tpm.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=TPM&amp;subdet=tpm&amp;Title=Hardware : Trusted platform modules<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("tpm")%>">Trusted platform modules</a></td>
                                    <td><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/portconnector.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Portconnector&amp;subdet=Portconnector&amp;title=Hardware : Port connector<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Portconnector")%>">Ports</a></span></td>
                                    <td><% if (((assetmaster)Master).ViewModel.IsVistaOrLater) { %><img src="<% = LS.General.PathPrefix()%>images/usb.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=USBDevices&amp;subdet=USBDevices&amp;Title=Hardware : USB Devices<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("USBDevices")%>">USB Devices</a><% } %></td>
                                    <td>&nbsp;</td>
                                    <td>&nbsp;</td>
                                    <td>&nbsp;</td>
                                    <td>&nbsp;</td>
                                    <td>&nbsp;</td>
                                    <td>&nbsp;</td>
                                </tr>

                            </table>
                        </td>
                    </tr>
                    <%
                        break;

                    case "display":
                    %>
                    <tr>
                        <td align="left" valign="top">
                            <table border="0" cellpadding="1" cellspacing="2">
                                <tr>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/desktopmonitor.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=DESKTOPMON&amp;subdet=Desktopmonitor&amp;long=1&amp;Title=Configuration : Desktop monitor<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Desktopmonitor")%>">Monitor</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/display.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=DISPLAYCONF&amp;subdet=DisplayDetail&amp;long=1&amp;Title=Configuration : Display<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("DisplayDetail")%>">Display</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/video.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1&amp;title=Hardware : Video<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Video")%>">Video card</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/displaycontroller.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=DISPLAYCONTRCONF&amp;subdet=Displaycontroller&amp;long=1&amp;Title=Configuration : Display controller<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Displaycontroller")%>">Display controller</a></td>
                                    <td><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/desktop.png" width="16" height="16" hspace="2" align="absbottom" /></span><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Desktop&amp;subdet=Desktop&amp;long=1&amp;Title=Configuration : Desktop<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Desktop")%>">Desktop</a></td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                    <%
                        break;

                    case "network":
                    %>
                    <tr>
                        <td align="left" valign="top">
                            <table border="0" cellpadding="1" cellspacing="2">
                                <tr>
                                    <td><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/network.png" width="16" height="16" hspace="2" align="absbottom" /></span><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Network&amp;subdet=NetworkDetail&amp;title=Hardware : Network<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("NetworkDetail")%>">Network</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/networkclient.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=networkclient&amp;subdet=networkclient&amp;Title=Windows : Network client<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("networkclient")%>">Network client</a></td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                    <%
                        break;

                    case "scanned":
                    %>
                    <tr>
                        <td align="left" valign="top">
                            <table border="0" cellpadding="1" cellspacing="2">
                                <tr>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/file.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Files&amp;subdet=File&amp;long=1&amp;Title=Extra : Scanned files<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("File")%>">File info</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/registry.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=Registry&amp;subdet=Registry&amp;long=1&amp;Title=Extra : Scanned registry keys<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Registry")%>">Registry keys</a></td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                    <%
                        break;

                    case "windows":
                        bool showBitLocker = Request["partdet"] != null && string.Compare(Request["partdet"], "bitlocker", StringComparison.InvariantCultureIgnoreCase) == 0 && LS.User.Current().IsInRole(Permission.ViewBitLocker);
                        bool showCertificates = Request["partdet"] != null && string.Compare(Request["partdet"], "certificates", StringComparison.InvariantCultureIgnoreCase) == 0 && LS.User.Current().IsInRole(Permission.ViewCertificate);
                    %>
                    <tr>
                        <td align="left" valign="top">
                            <table border="0" cellpadding="1" cellspacing="2">
                                <tr>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/os.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Configuration : Operating system<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("OS")%>">OS </a></td>
                                    <td><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/processes.png" width="16" height="16" hspace="2" align="absbottom" /></span><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=process&amp;subdet=processes&amp;Title=Windows : Processes<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("processes")%>">Processes</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/quickfix.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=quickfix&amp;subdet=quickfix&amp;Title=Windows : Quick fix<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("quickfix")%>">Quickfix</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/reliabilityrecords.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=reliabilityrecords&amp;subdet=reliabilityrecords&amp;Title=Windows : Reliability records<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("reliabilityrecords")%>">Reliability records</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/autorun.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=autorun&amp;subdet=autorun&amp;Title=Windows : Autorun<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("autorun")%>">Autorun</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/pagefile.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=pagefile&amp;subdet=pagefile&amp;long=1&amp;Title=Windows : Page file<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("pagefile")%>">Page file</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/recovery.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=OSRecovery&amp;subdet=Recovery&amp;long=1&amp;Title=Configuration : Recovery<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Recovery")%>">Recovery</a></td>
                                    <% if (((assetmaster)Master).ViewModel.IsVistaOrLater) { %>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/Performanceinfo.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=WINSAT&amp;subdet=Performanceinfo&amp;long=1&amp;Title=Configuration : Performance Information<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Performanceinfo")%>">Performance Information</a></td>
                                    <% } %>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/environment.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=environment&amp;subdet=environment&amp;Title=Configuration : Environment<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("environment")%>">Environment</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/componentcategory.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=COMAPPLICATION&amp;subdet=Com&amp;title=Installation : COM<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Com")%>">COM</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/system.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=COMPSYSTEM &amp;subdet=System&amp;long=1&amp;Title=Configuration : System<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("System")%>">System</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/services.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=systemdrivers&amp;subdet=systemdrivers&amp;Title=Windows : Drivers<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("systemdrivers")%>">Drivers</a></td>
                                </tr>
                                <tr>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/services.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=services&amp;subdet=services&amp;Title=Windows : Services<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("services")%>">Services</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/firewall.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=firewallrules&amp;subdet=firewallrules&amp;icon=firewall&amp;Title=Windows : Firewall rules<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("firewallrules")%>">Firewall rules</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/shares.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=shares&amp;subdet=shares&amp;Title=Windows : Shares<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("shares")%>">Shares</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/codecs.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=codec&amp;subdet=codecs&amp;title=Installation : Codecs<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("codecs")%>">Codecs</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/boot.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=BOOTCONFIG&amp;subdet=Boot&amp;long=1&amp;Title=Configuration : Boot<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("Boot")%>">Boot</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/shares.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=mappeddrives&amp;subdet=mappeddrives&amp;Title=Windows : User mapped drives<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("mappeddrives")%>">Mapped drives</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/certificate.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=CERTIFICATES&amp;subdet=localcomputer&amp;partdet=certificates&amp;Title=Windows: Local computer<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("certificates")%>">Certificates</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/encryptablevolumes.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=ENCRYPTABLEVOLUME&amp;subdet=encryptablevolumes&amp;partdet=bitlocker&amp;Title=Windows : BitLocker encryption<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("bitlocker")%>">BitLocker encryption</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/componentcategory.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=COMPONENTCAT	&amp;subdet=componentcategory&amp;title=Installation : Component category<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("componentcategory")%>">Components</a></td>
                                    <td>
                                        <img src="<% = LS.General.PathPrefix()%>images/componentcategory.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=DCOMAPP&amp;subdet=dcom&amp;title=Installation : DCOM<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("dcom")%>">DCOM</a></td>
                                    <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsLapsEnabled && Miletra.FeatureToggles.FeatureTogglesProvider.IsViewLapsEnabled && LS.User.Current().IsInRole(LS.Enums.Permission.ViewLAPS)) {%>
                                        <td>
                                            <img src="<% = LS.General.PathPrefix()%>images/domain.gif" width="16" height="16" hspace="2" align="absbottom" /><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=LAPS&amp;subdet=laps&amp;title=LAPS<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("laps")%>" title="Local Administrator Password Solution">LAPS</a>
                                        </td>
                                    <% } %>
                                </tr>
                            </table>
                        </td>
                    </tr>
                    <%
                        if (showCertificates)
                        {
                    %>
                        <tr>
                            <td align="left" valign="top" style="border-top: solid 1px #ccc; border-color: var(--border-subtle);">
                                <table border="0" cellpadding="1" cellspacing="2">
                                    <tr>
                                        <td>
                                            <img src="<% = LS.General.PathPrefix()%>images/certificate.png" width="16" height="16" hspace="2" align="absbottom" />
                                            <a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=CERTIFICATES&amp;subdet=localcomputer&amp;partdet=certificates&amp;Title=Windows: Local computer<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("certificates")%>">Local computer</a>
                                        </td>
                                    </tr>
                                </table>
                            </td>
                        </tr>
                    <%
                        }
                        if (showBitLocker)
                        {
                    %>
                        <tr>
                            <td align="left" valign="top" style="border-top: solid 1px #ccc; border-color: var(--border-subtle)">
                                <table border="0" cellpadding="1" cellspacing="2">
                                    <tr>
                                        <td>
                                            <img src="<% = LS.General.PathPrefix()%>images/encryptablevolumes.png" width="16" height="16" hspace="2" align="absbottom" />
                                            <a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=ENCRYPTABLEVOLUME&amp;subdet=encryptablevolumes&amp;partdet=bitlocker&amp;Title=Windows : BitLocker encryptable volumes<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("encryptablevolumes")%>">Encryptable volumes</a>
                                        </td>
                                        <td>
                                            <img src="<% = LS.General.PathPrefix()%>images/key2.png" width="16" height="16" hspace="2" align="absbottom" />
                                            <a href="<% = HttpUtility.HtmlEncode(href) %>&amp;subdet=recoverykeys&amp;partdet=bitlocker&amp;Title=Windows : BitLocker recovery keys<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("recoverykeys")%>">Recovery keys</a>
                                        </td>
                                    </tr>
                                </table>
                            </td>
                        </tr>
                    <%
                        }
                        break;

                    case "ie":
                    %>
                    <tr>
                        <td align="left" valign="top">
                            <table border="0" cellpadding="1" cellspacing="2">
                                <tr>
                                    <td><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/activex.png" width="16" height="16" hspace="2" align="absbottom" /></span><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=IEActiveX&amp;subdet=activex&amp;Title=Internet explorer : Active-X<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("activex")%>">ActiveX</a></td>
                                    <td><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/activex.png" width="16" height="16" hspace="2" align="absbottom" /></span><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=IEBARS&amp;subdet=bars&amp;Title=Internet explorer : Browser Bars<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("bars")%>">Browser Bars</a></td>
                                    <td><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/activex.png" width="16" height="16" hspace="2" align="absbottom" /></span><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=IEbho&amp;subdet=bho&amp;Title=Internet explorer : Browser helper objects<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("bho")%>">Browser Helper Objects</a></td>
                                    <td><span class="small">
                                        <img src="<% = LS.General.PathPrefix()%>images/activex.png" width="16" height="16" hspace="2" align="absbottom" /></span><a href="<% = HttpUtility.HtmlEncode(href) %>&amp;cfgname=IEEXT&amp;subdet=ieextensions&amp;Title=Internet explorer : Browser Extensions<% = HttpUtility.HtmlEncode(getParams) %>" class="<%=LS.General.getSubclass("ieextensions")%>">Browser Extensions</a></td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                    <%
                        break;

                    default:
                    %>&nbsp;
                    <%
                            break;
                        }
                    %>
                </table>
            </td>
        </tr>
        <%
            if (Request["subdet"] != "systemdrivers")
            {
                if ((dt != null && dt.Rows.Count > 0) || (dt3 != null && dt3.Rows.Count > 1))
                {
        %>
            <tr>
                <td class="mhead">
                    <table width="100%" border="0" cellspacing="0" cellpadding="0">
                        <tr>
                            <%
                                if (Request["subdet"] != "Printers")
                                {

                            %>
                            <td>
                                Last scan attempt:&nbsp;<%= ((DateTime)dt.Rows[0]["Lasttime"]).ToString(LS.User.Current().DateTimeFormat) %> took
                                <%
                                    try
                                    {
                                %>
                                <%= Convert.ToDouble(dt.Rows[0]["Scantime"]).ToString("N2") %>
                                <%
                                    }
                                    catch
                                    {
                                %>
                                    &nbsp;
                                <%
                                    }
                                %> 
                                seconds,
                                <%
                                    if ((ScanItemMode)dt.Rows[0]["Mode"] == ScanItemMode.Disabled)
                                    {
                                %>
                                    <span class="rred">item is disabled from scanning.</span>
                                <%
                                    }
                                    else
                                    {
                                %>
                                    waittime is <%= dt.Rows[0]["Waitdays"] %> days<%
                                    if (Request["subdet"] == "firewallrules")
                                    {
                                        %>.<%
                                    }
                                }

                                if (Request["subdet"] != "firewallrules")
                                { %>
                                    , <%= HttpUtility.HtmlEncode(ds.Rows.Count) %> <%= HttpUtility.HtmlEncode(ds.Rows.Count == 1 ? "entry" : "entries") %>.
                                <% } %>
                                <br />
                            </td>
                            <%
                                }
                                else
                                {
                            %>
                                <td style="float: left;">
                                    Printer device:
                                    <%
                                        if (dt3.Rows[0]["Lasttime"].ToString() == "")
                                        {
                                    %>
                                        <span class="rred">item is disabled from scanning.</span>
                                    <%
                                        }
                                        else
                                        {
                                    %>
                                        last scan attempt:&nbsp;<%= ((DateTime)dt3.Rows[0]["Lasttime"]).ToString(LS.User.Current().DateTimeFormat) %> took
                                        <%
                                            try
                                            {
                                        %>
                                        <%= Convert.ToDouble(dt3.Rows[0]["Scantime"]).ToString("N2") %>
                                        <%
                                            }
                                            catch
                                            {
                                        %>
                                            &nbsp;
                                        <%
                                            }
                                        %> 
                                        seconds,
                                        <%
                                            if ((ScanItemMode)dt3.Rows[0]["Mode"] == ScanItemMode.Disabled)
                                            {
                                        %>
                                            <span class="rred">item is disabled from scanning.</span>
                                        <%
                                            }
                                            else
                                            {
                                        %>
                                        waittime is <%= dt3.Rows[0]["Waitdays"] %> days.
                                        <%
                                            }
                                        }
                                        %>
                                    <br />
                                </td>
                                <td style="float: left;">&nbsp;Printer driver:
                                    <%
                                        if (dt3.Rows[1]["Lasttime"].ToString() == "")
                                        {
                                    %>
                                        <span class="rred">item is disabled from scanning.</span>
                                    <%
                                        }
                                        else
                                        {
                                    %>
                                        last scan attempt:&nbsp;<%= ((DateTime)dt3.Rows[1]["Lasttime"]).ToString(LS.User.Current().DateTimeFormat) %> took
                                        <%
                                            try
                                            {
                                        %>
                                        <%= Convert.ToDouble(dt3.Rows[1]["Scantime"]).ToString("N2") %>
                                        <%
                                            }
                                            catch
                                            {
                                        %>
                                            &nbsp;
                                        <%
                                            }
                                        %> 
                                        seconds,
                                        <%
                                            if ((ScanItemMode)dt3.Rows[1]["Mode"] == ScanItemMode.Disabled)
                                            {
                                        %>
                                            <span class="rred">item is disabled from scanning.</span>
                                        <%
                                            }
                                            else
                                            {
                                        %>
                                        waittime is <%= dt3.Rows[1]["Waitdays"] %> days.
                                        <%
                                            }
                                        }
                                        %>
                                    <br />
                                </td>
                            <%
                                }
                            %>
                        </tr>
                    </table>
                </td>
            </tr>
        <%
                }
            }
            if (ds.Rows.Count > 0 && !new[] { "Performanceinfo", "systemdrivers", "localcomputer" }.Contains(Request["subdet"]))
            {
                int i = 0;
                string Title = Request["subdet"];

                if (Title == "DisplayDetail")
                {
                    Title = "Display";
                }
                if (Title == "NetworkDetail")
                {
                    Title = "Network";
                }

                if (Request["long"] == "1")
                {
        %>
        <tr>
            <td>
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <%
                            foreach (DataRow dr in ds.Rows)
                            {
                                i++;
                    %>
                    <tr>
                        <td colspan="4" class="mhead lijntje">
                            <%
                                if (!string.IsNullOrWhiteSpace(Request["icon"]))
                                {
                            %>
                                    <img src="<% = LS.General.PathPrefix()%>images/<%= HttpUtility.HtmlEncode(Request["icon"]) %>.png" align="absbottom" width="16" height="16"/>&nbsp;<%= HttpUtility.HtmlEncode(PageSettings != null && PageSettings.Title != null ? PageSettings.Title : Title) %> <% if (ds.Rows.Count > 1) { %><%= i %><% } %>
                            <%
                                }
                                else if (Request["subdet"].ToLowerInvariant() == "floppy")
                                {
                            %>
                                &nbsp;<img src="<% = LS.General.PathPrefix()%>images/drives.png" align="absbottom" />&nbsp;Diskdrive <% if (ds.Rows.Count > 1) { %><%= i %><% } %>
                            <%
                                }
                                else
                                {
                            %>
                                &nbsp;<img src="<% = LS.General.PathPrefix()%>images/<%= HttpUtility.HtmlEncode(Title) %>.png" align="absbottom" />&nbsp;<%= HttpUtility.HtmlEncode(PageSettings != null && PageSettings.Title != null ? PageSettings.Title : Title) %> <% if (ds.Rows.Count > 1) { %><%= i %><% } %>
                            <%
                                }
                            %>
                        </td>
                    </tr>
                    <tr>
                        <%
                                int cc = 1;
                                foreach (DataColumn mycolumn in ds.Columns)
                                {
                                    LS.Models.Assets.Hardware.HardwareFieldSettings myHardwareFieldSettings = null;
                                    if (PageSettings != null && PageSettings.FieldSettings != null)
                                    {
                                        myHardwareFieldSettings =
                                            PageSettings.FieldSettings.Find(delegate (LS.Models.Assets.Hardware.HardwareFieldSettings x) { return x.Field.ToLowerInvariant() == mycolumn.Caption.ToLowerInvariant(); });
                                    }

                                    if (LS.Strings.LCase(mycolumn.Caption) != "notscanned")
                                    {
                        %>
                    </tr>
                    <% 
                                        if (dr[mycolumn.Caption].ToString() != "")
                                        {
                                            if (LS.Strings.LCase(mycolumn.Caption) != "lastseen" && LS.Strings.LCase(mycolumn.Caption) != "last scanned" && LS.Strings.LCase(mycolumn.Caption) != "last changed" && LS.Strings.LCase(mycolumn.Caption) != "lastchanged" && LS.Strings.LCase(mycolumn.Caption) != "last seen" && LS.Strings.LCase(mycolumn.Caption) != "lastscanned")
                                            { %>
                            <tr <% if (cc % 2 == 0)
                            { %>class="ne" <% } %>>
                            <td align="right" valign="top" class="stippel" width="24" style="white-space: nowrap">&nbsp;&nbsp;&nbsp;</td>
                            <td align="right" valign="top" class="stippel" style="white-space: nowrap"><b><%= HttpUtility.HtmlEncode(myHardwareFieldSettings != null && myHardwareFieldSettings.AlternateName != null ? myHardwareFieldSettings.AlternateName : mycolumn.Caption) %>:&nbsp;</b></td>
                            <td valign="top" class="stippel" style="white-space: nowrap">
                                <%
                                float mm = 0;
                                if (LS.Strings.LCase(mycolumn.Caption) == "bustype" && BusTypes.ContainsKey(dr[mycolumn.Caption].ToString()))
                                { %>
                                <%= HttpUtility.HtmlEncode(BusTypes[dr[mycolumn.Caption].ToString()]) %>
                                <%
                                }
                                else if (mycolumn.DataType.ToString() == "System.DateTime")
                                { %>
                                <%= ((DateTime)dr[mycolumn.Caption]).ToString(LS.User.Current().DateTimeFormat) %>
                                <%
                                }
                                else if (mycolumn.Caption.ToLowerInvariant() == "size" && Request["subdet"].ToLower() == "file" && float.TryParse(dr[mycolumn.Caption].ToString(), out mm))
                                { %>
                                <%= HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(mm.ToString(CultureInfo.InvariantCulture), true))%> 
                                <%
                                }
                                else
                                { %>
                                <%= HttpUtility.HtmlEncode(dr[mycolumn.Caption]) %>
                                <%
                                } %>
                            </td>
                            <td valign="top" class="stippel" width="100%">&nbsp;</td>
                             </tr>
                            <%
                                        cc++;
                                    }
                                        }
                                    }
                                }
                            %>
                            <%
                            if (Request["subdet"].ToLowerInvariant() == "keyboard")
                            {
                            %>
                            <%= ExtraKeyboardLayout(dr["Layout"].ToString(), cc) %>
                            <%
                            }
                            %>
                            <%
                            }
                            %>
                </table>
            </td>
        </tr>
        <%
                }
                else
                {
        %>
        <tr>
            <td><%
                    int cc = 1;
                %>
                <table width="100%" border="0" cellpadding="1" cellspacing="0">
                    <tr>
                        <td width="10" class="tblcell">&nbsp;</td>

                        <%
                    foreach (DataColumn mycolumn in ds.Columns)
                    {
                        LS.Models.Assets.Hardware.HardwareFieldSettings myHardwareFieldSettings = null;
                        if (PageSettings != null && PageSettings.FieldSettings != null)
                        {
                            myHardwareFieldSettings = PageSettings.FieldSettings.Find(delegate (LS.Models.Assets.Hardware.HardwareFieldSettings x) { return x.Field.ToLowerInvariant() == mycolumn.Caption.ToLowerInvariant(); });
                        }

                        caption = mycolumn.Caption;
                        switch (LS.Strings.LCase(mycolumn.Caption))
                        {
                            case "lastseen":
                            case "last scanned":
                            case "last changed":
                            case "lastchanged":
                            case "last seen":
                            case "lastscanned":
                                break;
                            default:
                        %>
                        <td valign="middle" class="tblcell" style="white-space: nowrap"><%=(myHardwareFieldSettings != null && myHardwareFieldSettings.AlternateName != null ? myHardwareFieldSettings.AlternateName : mycolumn.Caption)%></td>
                        <%
                                break;
                        }
                    }
                        %>
                        <td class="tblcell" width="100%">&nbsp;</td>
                    </tr>

                    <%
                    foreach (DataRow dr in ds.Rows)
                    {
                        if (LS.Strings.LCase(caption) != "notscanned")
                        {
                    %>
                    <tr <%
                        if (cc % 2 == 0)
                        {%>class="ne"
                        <%}%>>
                        <td width="16" valign="top" class="stippel">
                            <%
                            if (!string.IsNullOrWhiteSpace(Request["icon"]))
                            {
                            %>
                                    <img src="<% = LS.General.PathPrefix()%>images/<%= HttpUtility.HtmlEncode(Request["icon"]) %>.png" align="absbottom" width="16" height="16"/>
                            <%
                            }
                            else
                            {
                            %>
                                    <img src="images/<%= HttpUtility.HtmlEncode(Title) %>.png" />
                            <%
                            }

                            int cc2 = 0; %></td>
                        <% 
                            int ccc = 0;
                            foreach (DataColumn mycolumn in ds.Columns)
                            {
                                ccc++;
                                switch (LS.Strings.LCase(mycolumn.Caption))
                                {
                                    case "lastseen":
                                    case "last scanned":
                                    case "last changed":
                                    case "lastchanged":
                                    case "last seen":
                                    case "lastscanned":
                                        break;
                                    default:
                                        cc2++;
                                        %>
                        <td valign="top" <%
                                        if (cc2 != 1)
                                        {%>class="lef"
                            <%}
                            else
                            {%>class="stippel"
                            <%
                                        }%> style="white-space: nowrap"><%
                                    
                                        if (mycolumn.DataType.ToString() == "System.DateTime")
                                        { %>
                            <%= ((DateTime)dr[mycolumn.Caption]).ToString(LS.User.Current().DateTimeFormat)%>
                            <%
                                        }
                                        else
                                        { %>
                            <%= HttpUtility.HtmlEncode(dr[mycolumn.Caption]) %>
                            <%
                                        }

                                        if (ccc == 1 && ds2.Rows.Count > 0)
                                        {
                                            var sharePermissionsFound = false;
                                            foreach (DataRow permission in ds2.Rows)
                                            {
                                                if (LS.Strings.LCase(caption) != "notscanned" && permission["Caption"].ToString() == dr["Caption"].ToString() &&
                                                                permission["Name"].ToString() == dr["Name"].ToString() &&
                                                                permission["Path"].ToString() == dr["Path"].ToString())
                                                {
                                                    sharePermissionsFound = true;
                                                    break;
                                                }
                                            }

                                            if (sharePermissionsFound)
                                            {
                                                int cc3 = cc + 1;
                            %>
                            <table width="100%" border="0" cellpadding="1" cellspacing="0" style="margin-top: 5px;">

                                <tr>
                                    <td width="10" class="tblcell">&nbsp;</td>

                                    <%
                                                foreach (DataColumn mycolumn2 in ds2.Columns)
                                                {
                                                    caption = mycolumn2.Caption;
                                                    switch (LS.Strings.LCase(mycolumn2.Caption))
                                                    {
                                                        case "last changed":
                                                        case "lastchanged":
                                                        case "caption":
                                                        case "name":
                                                        case "path":
                                                            break;
                                                        default:
                                    %>
                                    <td valign="middle" class="tblcell" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(mycolumn2.Caption) %></td>
                                    <%
                                                        break;
                                                    }
                                                } %>
                                </tr>

                                <%
                                                
                                                foreach (DataRow permission in ds2.Rows)
                                                {
                                                    if (LS.Strings.LCase(caption) != "notscanned" && permission["Caption"].ToString() == dr["Caption"].ToString() &&
                                                                permission["Name"].ToString() == dr["Name"].ToString() &&
                                                                permission["Path"].ToString() == dr["Path"].ToString()) {
                                    %>
                                <tr <%
                                        if (cc3 % 2 == 0)
                                        {%>class="ne" <%}
                                       else
                                       {
                                            %>
                                            style="background-color: var(--surface-page);"
                                       <% }%>>
                                    <td width="16" valign="top" class="stippel">
                                        <img src="<% = LS.General.PathPrefix()%>images/user.png" />
                                        <% int ccc2 = 0; %></td>
                                    <%
                                                                                    foreach (DataColumn mycolumn2 in ds2.Columns)
                                                                                    {
                                                                                        switch (LS.Strings.LCase(mycolumn2.Caption))
                                                                                        {
                                                                                            case "last changed":
                                                                                            case "lastchanged":
                                                                                            case "caption":
                                                                                            case "name":
                                                                                            case "path":
                                                                                                continue;
                                                                                            case "read":
                                                                                            case "write":
                                                                                            case "full access":
                                                                                            case "deny":
                                                                                                ccc2++; %>
                                    <td valign="top" <%
                                                                                        if (ccc2 != 1)
                                                                                        {%>class="lef"
                                        <%}
                                                                                                        else
                                                                                                        {%>class="stippel"
                                        <%}%> style="white-space: nowrap;"><% if (permission[mycolumn2.Caption].ToString() == "True") { %><img alt="yes" title="yes" style="margin: auto; display: block; padding-top: 3px;" src="<% = LS.General.PathPrefix()%>images/s1.png" /><% } else { %><img alt="no" title="no" style="margin: auto; display: block; padding-top: 3px;" src="<% = LS.General.PathPrefix()%>images/s2.png" /><% } %>
                                    </td>
                                    <%
                                                                                                break;
                                                                                            default:
                                                                                                ccc2++; %>
                                    <td valign="top" <%
                                                                                        if (ccc2 != 1)
                                                                                        {%>class="lef"
                                        <%}
                                                                                                        else
                                                                                                        {%>class="stippel"
                                        <%}%> style="white-space: nowrap; width: 250px;"><%
                                                                                                                                                           if (mycolumn2.DataType.ToString() == "System.DateTime")
                                                                                                                                                               { %>
                                        <%= ((DateTime)permission[mycolumn2.Caption]).ToString(LS.User.Current().DateTimeFormat) %>
                                        <%
                                                                                                }
                                                                                                else
                                                                                                { %>
                                        <%= HttpUtility.HtmlEncode(permission[mycolumn2.Caption])%>
                                        <%
                                                                                                } %></td>
                                    <%
                                                                                                break;
                                                                                        }
                                                                                    }
                                                                                    %>
                                </tr>
                                <%
                                                    cc3++;
                                                                                }
                                                }
                                %>
                            </table>
                            <%
                                    }
                                }
                        %>
                        </td>
                        <%
                                        break;
                                }
                            }
                        %>
                        <td class="lef" width="100%">&nbsp;</td>
                    </tr>
                    <%    cc++;
                       }
                     }
                    %>
                </table>
            </td>
        </tr>
        <%
                }
            }
            else if (Request["subdet"] == "recoverykeys")
            {
                Server.Execute(LS.General.PathPrefix() + "Asset/Bitlocker.aspx?AssetID=" + HttpUtility.UrlEncode(Request["AssetID"]));
            }
            else if (ds.Rows.Count > 0 && Request["subdet"] == "localcomputer")
            {
                Server.Execute(LS.General.PathPrefix() + "Asset/Config/Windows/LocalComputer.aspx?AssetID=" + HttpUtility.UrlEncode(Request["AssetID"]));
            }
            else if (Request["subdet"] == "systemdrivers")
            {
                Server.Execute(LS.General.PathPrefix() + "Asset/Drivers.aspx?AssetID=" + HttpUtility.UrlEncode(Request["AssetID"]) + "&cfgname=" + HttpUtility.UrlEncode(Request["cfgname"]));
            }
            else if (Request["subdet"] == "laps" && LS.User.Current().IsInRole(LS.Enums.Permission.ViewLAPS))
            {
        %>
            <tr>
                <td>
                    <iframe class="hardwareIframe" src="<% = LS.General.PathPrefix()%>ReportInsert.aspx?det=web50lapsresults&@computername=<%= HttpUtility.UrlEncode(((assetmaster)Master).ViewModel.DsAsset.Rows[0]["AssetName"].ToString()) %>&title=Local Administrator Password Solution"></iframe>
                </td>
            </tr>
        <%
            } else if (Request["subdet"] == "firewallrules") { %>
            <tr>
                <td>
                    <iframe class="hardwareIframe" src="<% = LS.General.PathPrefix()%>ReportInsert.aspx?det=web50WindowsFirewallRules&@AssetID=<%= HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Request["AssetID"])) %>&title=Firewall+rules&maxwidth=350"></iframe>
                </td>
            </tr>
        <% } else
                {
                    if ((ds.Rows.Count == 0 || Request["subdet"] != "Performanceinfo") && Request["subdet"] != "firewallrules" && Request["subdet"] != "laps")
                    {
                        %>
                        <tr>
            <td><%
                    if (Request["subdet"] != "Printers" && (dtWaitdays3 == null || (dtWaitdays3 != null && dtWaitdays3.Rows.Count == 0) || (dtWaitdays3 != null && dtWaitdays3.Rows.Count > 0 && ((ScanItemMode)dtWaitdays3.Rows[0]["Mode"] != ScanItemMode.Disabled))) ||
                        Request["subdet"] == "Printers" && (dt3 == null || (dt3 != null && dt3.Rows.Count > 1 && (ScanItemMode)dt3.Rows[0]["Mode"] == ScanItemMode.Disabled)))
                    {%>
                <br />
                &nbsp;No information found<br />
                <br />
                <%}
            else
            {%>
                <br />
                &nbsp;<span style="color: #FF0000">Scanning of this item is disabled</span><br />
                <% if (LS.User.Current().IsInRole(Permission.ConfigureScanOptions))
                    { %><br />
                &nbsp;<a class="btn" href="<% = LS.General.PathPrefix()%>Scanning/Itemwaittime/" style="color: #000000"><img src="<% = LS.General.PathPrefix()%>images/lastseen.png" alt="" width="16" height="16" align="absbottom" />&nbsp;Edit scanned items</a>
                <%  }
            } %>

            </td>
        </tr>
        <%
                    }
                        else
                    {
                        string scores = ds.Rows[0]["WinSPRLevel"].ToString();
        %>
        <tr>
            <td>
                <table width="100%" border="0" cellpadding="0" cellspacing="0">
                    <tr>
                        <td colspan="4" class="mhead lijntje">&nbsp;<img src="<% = LS.General.PathPrefix()%>images/<%= HttpUtility.HtmlEncode(Request["subdet"]) %>.png" align="absbottom" />&nbsp;<%= HttpUtility.HtmlEncode(Request["Title"]) %>
                        </td>
                    </tr>
                </table>
                <div style="position: relative;">
                    <%
                        if (scores == "0,0")
                        {%>
                   Windows Experience Index has not yet been established.
                <%
                        }
                        else
                        {%>
                    <table border="0" cellpadding="2" cellspacing="0" style="float: left; <% if (!LS.User.Current().DarkMode) { %>background: url('<% = LS.General.PathPrefix()%>images/performanceBG2.png') repeat-y;<% } %>">
                        <tr>
                            <td valign="middle" class="tblcell" style="white-space: nowrap"><strong>Component</strong></td>
                            <td valign="middle" class="tblcell" style="white-space: nowrap">What is rated</td>
                            <td valign="middle" class="tblcell" style="white-space: nowrap">Score</td>
                            <td align="center" class="tblcell" style="white-space: nowrap; width: 80px;">Base score</td>
                        </tr>
                        <tr>
                            <td><strong>Processor:</strong></td>
                            <td>Calculations per second</td>
                            <td align="center" <%
                                if ((ds.Rows[0]["CPUScore"].ToString()) == scores)
                                { %>class="lowestPerformanceScore" <% } %>><%= HttpUtility.HtmlEncode(ds.Rows[0]["CPUScore"])%></td>
                        </tr>
                        <tr>
                            <td><strong>Memory (RAM):</strong></td>
                            <td>Memory operations per second</td>
                            <td align="center" <%
                                if ((ds.Rows[0]["MemoryScore"].ToString()) == scores)
                                { %>class="lowestPerformanceScore" <% } %>><%= HttpUtility.HtmlEncode(ds.Rows[0]["MemoryScore"])%></td>
                        </tr>
                        <tr>
                            <td><strong>Graphics:</strong></td>
                            <td>Desktop performance for Windows Aero</td>
                            <td align="center" <%
                                if ((ds.Rows[0]["GraphicsScore"].ToString()) == scores)
                                { %>class="lowestPerformanceScore" <% } %>><%= HttpUtility.HtmlEncode(ds.Rows[0]["GraphicsScore"]) %></td>
                        </tr>
                        <tr>
                            <td><strong>Gaming graphics:</strong></td>
                            <td>3D business and gaming graphics performance</td>
                            <td align="center" <%
                                if ((ds.Rows[0]["D3DScore"].ToString()) == scores)
                                { %>class="lowestPerformanceScore" <% } %>><%= HttpUtility.HtmlEncode(ds.Rows[0]["D3DScore"]) %></td>
                        </tr>
                        <tr>
                            <td><strong>Primary hard disk:</strong></td>
                            <td>Disk data transfer rate</td>
                            <td align="center" <%
                                if ((ds.Rows[0]["DiskScore"].ToString()) == scores)
                                { %>class="lowestPerformanceScore" <% } %>><%= HttpUtility.HtmlEncode(ds.Rows[0]["DiskScore"]) %></td>
                        </tr>
                    </table>
                    <div id="performanceInfoTotal" style="position: absolute; top: 21px; left: 402px; width: 87px; height: 95px;" class="lowestPerformanceScore">
                        <div></div>
                        <p style="color: white; font-size: 20px; margin-top: -45px; margin-left: <%= HttpUtility.HtmlEncode(scores.Length > 1 ? "31" : "37") %>px;"><%= HttpUtility.HtmlEncode(scores) %></p>
                    </div>
                    <%
                        }
                    %>
                </div>
            </td>
        </tr>
        <%
                    }
            }
        %>
    </table>
</asp:Content>
