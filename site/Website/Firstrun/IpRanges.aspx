<%@ Page Language="C#" AutoEventWireup="true" Inherits="Firstrun_IpRanges" EnableEventValidation="false" EnableViewState="false" ValidateRequest="false" %>
<%@ Assembly Name="netstandard, Version=2.0.0.0, Culture=neutral, PublicKeyToken=cc7b13ffcd2ddd51" %>

<div id="firstrunInterfaces" class="firstrunTopic" style="display: none;">
    <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsProductivityDisplaysEnabled) { %>
        <h3>Configure IP Range Scanning</h3>
    <% } else { %>
       <h3>Which IP ranges would you like to scan?</h3>
    <% } %>
    <div id="ipRangesDataContainer">
        
    </div>
</div>
