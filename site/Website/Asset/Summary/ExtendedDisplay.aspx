<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_ExtendedDisplay" EnableViewState="false" %>
<% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsProductivityDisplaysEnabled && ExtendedDisplay != null) { %>
    <table id="extendedDisplayTemp">
		<tbody>
			<% if (ExtendedDisplay.HasScreenData) { %><%= LS.WS.AssetPageActions.MakeSummaryHeaderRow("Screen", false, 2, "", "", "", "") %>
                <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Size in inch", Data = ExtendedDisplay.SizeInInch.ToString(), Icon = "ruler-triangle.png" }) %>
                <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Max. resolution", Data = ExtendedDisplay.MaxResolution, Icon = "image-resize.png" }) %>
                <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Aspect ratio", Data = ExtendedDisplay.AspectRatio, Icon = "image-resize.png" }) %>
                <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Response time(ms)", Data = ExtendedDisplay.ResponseTimeInMs.ToString(), Icon = "clock.png" }) %>
                <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "HD type", Data = ExtendedDisplay.HDType, Icon = "Desktopmonitor.png" }) %>
                <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Display tech", Data = ExtendedDisplay.DisplayTech, Icon = "services.png" }) %>
                <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Refresh rate(Hz)", Data = ExtendedDisplay.RefreshRate.ToString(), Icon = "Performanceinfo.png" }) %>
                <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Panel", Data = ExtendedDisplay.Panel, Icon = "system.png" }) %>
                <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Height(cm)", Data = ExtendedDisplay.HeightInCm.ToString(), Icon = "ruler.png" }) %>
                <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Width(cm)", Data = ExtendedDisplay.WidthInCm.ToString(), Icon = "ruler.png" }) %>
                <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Diagonal(cm)", Data = ExtendedDisplay.DiagonalInCm.ToString(), Icon = "ruler-triangle.png" }) %>
            <% } %><% if (ExtendedDisplay.HasFeaturesData) { %><%= LS.WS.AssetPageActions.MakeSummaryHeaderRow("Features", false, 2, "", "", "", "") %>
	            <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Has speakers", Data = ExtendedDisplay.HasSpeakers.ToString(), Icon = "sound.png" }) %>
	            <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Has camera", Data = ExtendedDisplay.HasCamera.ToString(), Icon = "camera.png" }) %>
	            <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Has usb hub", Data = ExtendedDisplay.HasUsbHub.ToString(), Icon = "usb.png" }) %>
            <% } %>
        </tbody>
    </table>

	<table width="100%" border="0" cellpadding="3" cellspacing="2">
        <% if (ExtendedDisplay.HasConnectivityData) { %><%= LS.WS.AssetPageActions.MakeSummaryHeaderRow("Connectivity", false, 2, "", "", "", "") %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Usb upstream", Data = ExtendedDisplay.UsbUpstream }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Nr of usb upstream", Data = ExtendedDisplay.NrOfUsbUpstream.ToString() }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Usb type A downstream", Data = ExtendedDisplay.UsbTypeADownstream.ToString() }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Nr of VGA", Data = ExtendedDisplay.NrOfVga.ToString() }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Nr of DVI", Data = ExtendedDisplay.NrOfDvi.ToString() }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Nr of HDMI", Data = ExtendedDisplay.NrOfHdmi.ToString() }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "HDMI version", Data = ExtendedDisplay.HdmiVersion }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Number of display ports", Data = ExtendedDisplay.NumberOfDisplayPorts.ToString() }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Display port version", Data = ExtendedDisplay.DisplayPortVersion }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "SDR per 1000u", Data = ExtendedDisplay.SdrPer1000u.ToString() }) %>
        <% } %><% if (ExtendedDisplay.HasPowerData()) { %><%= LS.WS.AssetPageActions.MakeSummaryHeaderRow("Power", false, 2, "", "", "", "") %>
            <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Energy class", Data = ExtendedDisplay.EnergyClass }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Average watt usage", Data = ExtendedDisplay.AverageWattUsage.ToString() }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Stand by watt usage", Data = ExtendedDisplay.StandByWattUsage.ToString() }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Max watt usage", Data = ExtendedDisplay.MaxWattUsage.ToString() }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Watt usage when off", Data = ExtendedDisplay.WattUsageWhenOff.ToString() }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Watt power save", Data = ExtendedDisplay.WattPowerSave.ToString() }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "AC voltage", Data = ExtendedDisplay.AcVoltage }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "AC freq(Hz)", Data = ExtendedDisplay.AcFreqInHz }) %>
		    <%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Current(A)", Data = ExtendedDisplay.CurrentInA.ToString() }) %>	
        <% } %>
    </table>
<% } %>
