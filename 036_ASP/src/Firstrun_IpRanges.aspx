<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Firstrun_IpRanges.aspx.cs" Inherits="Firstrun_IpRanges" EnableEventValidation="false" EnableViewState="false" ValidateRequest="false" %>

<div id="firstrunInterfaces" class="firstrunTopic" style="display: none;">
    <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsProductivityDisplaysEnabled) { %>
        <h3>Configure IP Range Scanning</h3>
    <% } else { %>
       <h3>Which IP ranges would you like to scan?</h3>
    <% } %>
    <div id="ipRangesDataContainer">
        
    </div>
</div>
