/*
 * Renders the Azure part of an asset summary as raw HTML, set up the same way as the other summary
 * pages: a one-time static dependency list, view state off, rendering through __Render__control1.
 * The output is one table that can hold a virtual-machine section, a resource-group section, or
 * both, each read from base-class properties. Each section ends with a single Tags row joined from
 * its key/value pairs. When both properties are null nothing is written.
 */
namespace ASP {
    using LS;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public class asset_summary_azure_aspx : global::Asset_Summary_Azure, System.Web.IHttpHandler {
        
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public asset_summary_azure_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Asset/Summary/Azure.aspx";
            // The first construction builds and stores the dependency list; every later instance
            // only sets its virtual path.
            if ((global::ASP.asset_summary_azure_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Asset/Summary/Azure.aspx";
                dependencies[1] = "~/Asset/Summary/Azure.aspx.cs";
                global::ASP.asset_summary_azure_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.asset_summary_azure_aspx.__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.asset_summary_azure_aspx __ctrl) {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
    // Either property opens the table; with both null the method writes nothing.
    if (((this.AzureVirtualMachine != null) 
                || (this.ResourceGroup != null))) {
        
    __w.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"3\" cellspacing=\"1\" style=\"border-collapse: collapse\">\r\n          ");
    __w.Write(LS.WS.AssetPageActions.MakeSummaryHeaderRow("Azure", false, 2, "", "", "", ""));
    __w.Write("\r\n          ");
    if ((this.AzureVirtualMachine != null)) {
    // The VM's ResourceGroup is read without a null test, so it must be set whenever
    // AzureVirtualMachine is.
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Subscription ID", Data = this.AzureVirtualMachine.ResourceGroup.SubscriptionId, Icon = "subscription.png"}));
    __w.Write("\r\n            ");
    // Links the resource group name to that group's own asset page, with class "popup" and Rel
    // holding the group's asset id.
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Resource group", Data = this.AzureVirtualMachine.ResourceGroup.Name, Icon = "azureResourceGroup.png", Rel = this.AzureVirtualMachine.ResourceGroup.AssetId.ToString(), Url = (global::LS.General.PathPrefix() + ("asset.aspx?AssetID=" + this.AzureVirtualMachine.ResourceGroup.AssetId.ToString())), Class = "popup"}));
    
            __w.Write("\r\n            ");
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Size", Data = this.AzureVirtualMachine.Size, Icon="azureVm.png"}));
    
            __w.Write("\r\n            ");
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Max. number of disks", Data = this.AzureVirtualMachine.MaxDataDiskCount.ToString(), Icon="azureDisk.png"}));
    
            __w.Write("\r\n            ");
    // Converts megabytes to gigabytes by dividing by 1024 and appending "GB"; for example, 16384
    // becomes "16GB".
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Local SSD", Data = ((this.AzureVirtualMachine.ResourceDiskSizeInMb / 1024)
                            + "GB"), Icon="azureDisk.png"}));
    
            __w.Write("\r\n            ");
    // The network name needs both the subnet and its network. A subnet without a network still
    // gets its own Subnet row below.
    if (((this.AzureVirtualMachine.Subnet != null) 
                            && (this.AzureVirtualMachine.Subnet.Network != null))) {
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Virtual network", Data = this.AzureVirtualMachine.Subnet.Network.Name, Icon="azureVirtualNetwork.png"}));
    
            __w.Write("\r\n            ");
    }
    
    if ((this.AzureVirtualMachine.Subnet != null)) {
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Subnet", Data =this.AzureVirtualMachine.Subnet.AddressPrefix, Icon="azureSubnet.png"}));
    
            __w.Write("\r\n            ");
    }
    
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Region", Data = this.AzureVirtualMachine.Region, Icon="azureGlobe.png"}));
    
            __w.Write("\r\n            ");
    
                // Each tag becomes "key: value" and the entries are joined with
                // Environment.NewLine. For tags env=prod and owner=ops the row data is "env:
                // prod", a line break, then "owner: ops".
                IEnumerable<string> azureTagElementsCollection =  AzureVirtualMachine.TagsCollection.Select(
                    tagPair =>
                    tagPair.Key + ": " + tagPair.Value);
                string tmpTagsString = String.Join(Environment.NewLine, azureTagElementsCollection);
            
    // An empty or whitespace-only joined string, for example from no tags at all, is shown as "No
    // Tags".
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Tags", Data = (!String.IsNullOrWhiteSpace(tmpTagsString) ? tmpTagsString : "No Tags"), Icon="tag_red.png"}));
    
        __w.Write("\r\n        ");
    }
    
    // The resource-group section does not exclude the VM section; if both properties are set, both
    // sets of rows appear in the same table.
    if ((this.ResourceGroup != null))
    {
        
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Subscription ID", Data = this.ResourceGroup.SubscriptionId, Icon = "subscription.png"}));
    
            __w.Write("\r\n            ");
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Region", Data = this.ResourceGroup.Region, Icon="azureGlobe.png"}));
    
            __w.Write("\r\n            ");
    
                IEnumerable<string> azureTagElementsCollection =  ResourceGroup.TagsCollection.Select(
                    tagPair =>
                    tagPair.Key + ": " + tagPair.Value);
                string tmpTagsString = String.Join(Environment.NewLine, azureTagElementsCollection);
            
    // Same "No Tags" fallback as the VM section, written with the condition inverted.
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Tags", Data = (String.IsNullOrWhiteSpace(tmpTagsString) ? "No Tags" : tmpTagsString), Icon="tag_red.png"}));
    
        __w.Write("\r\n        ");
    }
    
    __w.Write("\r\n    </table>\r\n    <br/>\r\n");
    }

        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.asset_summary_azure_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 492426376;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
