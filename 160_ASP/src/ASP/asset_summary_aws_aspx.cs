/*
 * Renders the AWS part of an asset summary as raw HTML, with no child controls. The constructor
 * builds the page's file-dependency list once per type. FrameworkInitialize then wires the page to
 * __Render__control1, attaches those dependencies and turns on request input validation. The
 * render method reads DsAwsContainer and DsAwsInstance from the base class. It writes one table of
 * labelled rows, each row's markup coming from AssetPageActions.MakeSummaryRow. When an instance
 * is present it also writes a second table of location rows with report links. When both
 * properties are null the output is empty.
 */
namespace ASP {
    using LS;
    using System;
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
    
    
    public class asset_summary_aws_aspx : global::Asset_Summary_Aws, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance of this page type. Once it is true, later
        /// constructions reuse the stored dependency list instead of building it again.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the dependency list built from the .aspx and .aspx.cs paths. It is filled in the
        /// first constructor run and handed to AddWrappedFileDependencies on every request in
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public asset_summary_aws_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Asset/Summary/Aws.aspx";
            // Only the first construction builds the two-entry array and stores the result; every
            // later instance just sets its own virtual path.
            if ((global::ASP.asset_summary_aws_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Asset/Summary/Aws.aspx";
                dependencies[1] = "~/Asset/Summary/Aws.aspx.cs";
                global::ASP.asset_summary_aws_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.asset_summary_aws_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Makes the page its own only control. View state is turned off, so nothing about it is
        /// kept between requests. Culture is set up before any output. The render delegate routes
        /// all output through __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.asset_summary_aws_aspx __ctrl) {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes everything in order into the single writer. The container rows come before the
        /// instance rows in the first table, then the location table follows. Literal whitespace
        /// writes between rows only shape the HTML source.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
    // Either source alone is enough to open the table. With both null, not even an empty table or
    // the trailing line break is written.
    if (((this.DsAwsContainer != null) 
                || (this.DsAwsInstance != null))) {
        
    __w.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"3\" cellspacing=\"1\" style=\"border-collapse: collapse\">\r\n        ");
    __w.Write(LS.WS.AssetPageActions.MakeSummaryHeaderRow("AWS", false, 2, "", "", "", ""));
    __w.Write("\r\n        ");
    if ((this.DsAwsContainer != null)) {
            // Container section. Its rows sit in the same table as the instance rows, so both
            // appear together when both properties are set.
            LS.Models.AWS.AwsContainer container = this.DsAwsContainer;
    // The row titled EC2 ID takes its value from the container's VpcId.
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "EC2 ID", Data = container.VpcId, Icon = "aws_vpc16.png"}));
    
            __w.Write("\r\n            ");
    // The VPC state row is written only when State has text; a null or empty state produces no row
    // at all.
    if (!string.IsNullOrEmpty(container.State)) {
                
                    string tmpIconUrl = "";
                    // State is lowercased before comparing, so "Available" and "available" both
                    // pick s1_16.png. "pending" picks s2_16.png, and any other text, e.g.
                    // "deleting", falls through to s0_16.png.
                    if (LS.Strings.LCase(container.State).Equals("available")) {
                        tmpIconUrl = "s1_16.png";
                    } else if (LS.Strings.LCase(container.State).Equals("pending")) {
                        tmpIconUrl = "s2_16.png";
                    } else {
                        tmpIconUrl = "s0_16.png";
                    }
                    
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "VPC state", Data = container.State, Icon = tmpIconUrl}));
    
            __w.Write("\r\n            ");
    
                }
                
    // Always written for a container, as "yes" or "no" from IsDefault.
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Default VPC", Data = (DsAwsContainer.IsDefault
                            ? "yes"
                            : "no"), Icon = "aws_vpc16.png"}));
    
        __w.Write("\r\n        ");
    
        }
        
        // Instance section. Every row from here to the end of the block reads fields of the
        // instance.
        if ((this.DsAwsInstance != null)) {
            __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Instance ID", Data = this.DsAwsInstance.InstanceId.ToString(), Icon = "aws_instance16.png"}));
            
    __w.Write("\r\n            ");
     // Render the instance state...
                string tmpStateIconUrl = "";
                    // The comparisons use the lowercased state: "running" gives s1_16.png. Any of
                    // "shutting-down", "terminated", "stopping" or "stopped" gives s2_16.png.
                    // Anything else, e.g. "pending", gives s0_16.png.
                    if (LS.Strings.LCase(this.DsAwsInstance.State).Equals("running")) {
                        tmpStateIconUrl = "s1_16.png";
                    } else if ((LS.Strings.LCase(this.DsAwsInstance.State).Equals("shutting-down") 
                                || (LS.Strings.LCase(this.DsAwsInstance.State).Equals("terminated") 
                                || (LS.Strings.LCase(this.DsAwsInstance.State).Equals("stopping") 
                                || LS.Strings.LCase(this.DsAwsInstance.State).Equals("stopped"))))) {
                        tmpStateIconUrl = "s2_16.png";
                    } else {
                        tmpStateIconUrl = "s0_16.png";
                    }
                    
    // The row shows State as stored, in its original case; only the icon choice depends on the
    // lowercased value.
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Instance state", Data = this.DsAwsInstance.State.ToString(), Icon = tmpStateIconUrl}));
    
            __w.Write("\r\n\r\n            ");
     // Local alias used by all the remaining instance rows.
     LS.Models.AWS.AwsInstance instance = this.DsAwsInstance; 
            
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Instance type", Data = instance.InstanceType, Icon = "modeloverview.png"}));
    
            __w.Write("\r\n            ");
    // The AMI row appears only with an AMI attached. Its Url points at the report page with det,
    // title and @AWSAmiId parameters, where the title ends with the HTML-encoded ImageId. Because
    // of the outer check, the inner null test always takes the link branch here.
    if ((instance.AwsAmi != null)) {
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "AMI image ID", Data = instance.AwsAmi.ImageId, Url = ((instance.AwsAmi == null)
                                    ? string.Empty
                                    : (LS.General.PathPrefix() + ("Report/report.aspx?det=Web50getassetsbyamiid&title=All%20assets%20with%20AMI%20Image%20ID%20" 
                                        + (HttpUtility.HtmlEncode(instance.AwsAmi.ImageId) 
                                        + ("&@AWSAmiId=" + HttpUtility.HtmlEncode(instance.AwsAmiId)))))), Icon = "aws_ami16.png"}));
    
            __w.Write("\r\n            ");
    }
    
                // Platform is lowercased once and compared: "windows" picks os.png, "linux" picks
                // linux16.png, and any other value, including empty, picks aws16.png. The row
                // still shows the original Platform text.
                string platformString = LS.Strings.LCase(instance.Platform);
                string iconUrl = "";
                if (platformString.Equals("windows")) {
                    iconUrl = "os.png";
                } else if (platformString.Equals("linux")) {
                    iconUrl = "linux16.png";
                } else {	
                    iconUrl = "aws16.png";
                } 
		    
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Platform", Data = instance.Platform, Icon = iconUrl}));
    
            __w.Write("\r\n            ");
    // Architecture is written unconditionally, so an empty value still yields a row.
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Architecture", Data = instance.Architecture, Icon = "homepage.gif"}));
    
            __w.Write("\r\n            ");
    // From here on, most string fields get a row only when they are neither null nor empty. Core
    // count, Threads per core and the two root-device rows are the exceptions and always appear.
    if (!string.IsNullOrEmpty(instance.Kernel)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Kernel ID", Data = instance.Kernel, Icon = "kernel16.png"}));
    
            __w.Write("\r\n            ");
    
                }
                
    // CoreCount and ThreadsPerCore are turned into text with ToString, so a value of 0 still shows
    // as "0".
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Core count", Data = instance.CoreCount.ToString(), Icon = "core16.png"}));
    
            __w.Write("\r\n            ");
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Threads per core", Data = instance.ThreadsPerCore.ToString(), Icon = "core16.png"}));
    
            __w.Write("\r\n            ");
    // Only the first elastic GPU is shown, as three rows for id, type and state. With two GPUs
    // attached, the second is never rendered.
    if ((instance.AwsElasticGpus.Count() > 0)) {
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Elastic GPU", Data =instance.AwsElasticGpus[0].ElasticGpuId, Icon = "elastic16.png"}));
    
                __w.Write("\r\n                ");
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Elastic GPU type", Data =instance.AwsElasticGpus[0].Type, Icon = "elastic16.png"}));
    
                __w.Write("\r\n                ");
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Elastic GPU state", Data =instance.AwsElasticGpus[0].State, Icon = "elastic16.png"}));
    
            __w.Write("\r\n            ");
    
                                }
                                // Only the first product code is shown. Its type row is nested
                                // inside and written only when ProductCodeType has text.
                                if (instance.AwsProductCodes.Count() > 0) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Product code", Data =instance.AwsProductCodes[0].ProductCodeId, Icon = "aws16.png"}));
    
                __w.Write("\r\n                ");
    if (!string.IsNullOrEmpty(instance.AwsProductCodes[0].ProductCodeType)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Product type", Data =instance.AwsProductCodes[0].ProductCodeType, Icon = "aws16.png"}));
    
                __w.Write("\r\n                ");
    
                                                }
                                }
                                if (!string.IsNullOrEmpty(instance.CpuCredits)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "CPU credits", Data =instance.CpuCredits, Icon = "aws16.png"}));
    
            __w.Write("\r\n            ");
    
                                }
                                if (!string.IsNullOrEmpty(instance.Environment)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Environment", Data =instance.Environment, Icon = "environment.png"}));
    
            __w.Write("\r\n            ");
    
                                }
                                if (!string.IsNullOrEmpty(instance.Hypervisor)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Hypervisor", Data =instance.Hypervisor, Icon = "monitor16.png"}));
    
            __w.Write("\r\n            ");
    
                                }
                                if (!string.IsNullOrEmpty(instance.InstanceProfileArn)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Instance profile ARN", Data =instance.InstanceProfileArn, Icon = "aws_instance16.png"}));
    
            __w.Write("\r\n            ");
    
                                }
                                if (!string.IsNullOrEmpty(instance.InstanceProfileId)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Instance profile ID", Data =instance.InstanceProfileId, Icon = "aws_instance16.png"}));
    
            __w.Write("\r\n            ");
    
                                }
                                if (!string.IsNullOrEmpty(instance.KeyPairName)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Key pair name", Data =instance.KeyPairName, Icon = "aws_instance16.png"}));
    
            __w.Write("\r\n            ");
    
                                }
                                if (!string.IsNullOrEmpty(instance.PublicDnsName)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Public DNS name", Data =instance.PublicDnsName, Icon = "DNS1_16.png"}));
    
            __w.Write("\r\n            ");
    
                                }
                                if (!string.IsNullOrEmpty(instance.PublicIpAddress)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Public IP address", Data =instance.PublicIpAddress, Icon = "bullet.gif"}));
    
            __w.Write("\r\n            ");
    
                                }
                                
    // Root device name and type are written unconditionally, unlike the optional rows around them.
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Root device name", Data =instance.RootDeviceName, Icon = "devices.png"}));
    
            __w.Write("\r\n            ");
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Root device type", Data =instance.RootDeviceType, Icon = "devices.png"}));
    
            __w.Write("\r\n            ");
    if (!string.IsNullOrEmpty(instance.VirtualizationType)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Virtualization type", Data =instance.VirtualizationType, Icon = "virtual.png"}));
    
            __w.Write("\r\n            ");
    
                                }
                                if (!string.IsNullOrEmpty(instance.GroupName)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Group name", Data =instance.GroupName, Icon = "group.png"}));
    
            __w.Write("\r\n            ");
    
                                }
                                if (!string.IsNullOrEmpty(instance.LifeCycle)) {
                
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Life cycle", Data =instance.LifeCycle, Icon = "cycle.png"}));
    
            __w.Write("\r\n            ");
    
                                }
        }
                                
    // Closes the first table. The location table that follows depends on the instance alone, so a
    // container-only asset ends here.
    __w.Write("\r\n    </table>\r\n    <br/>\r\n\r\n    \r\n    ");
    if ((this.DsAwsInstance != null)) {
        
    // A second, separately identified table. Its rows set Url, Class or Rel rather than icons.
    __w.Write("\r\n        <table id=\"awsLocationDataTemp\">\r\n            <tbody>\r\n                ");
    // Links the VPC ID to the container asset's own page and marks it with class "popup" and Rel
    // set to the asset id. For AssetId 42 the Url is PathPrefix() + "Asset.aspx?AssetID=42".
    // AwsContainer is read without a null test, so it must be set whenever an instance is.
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "VPC ID", Data = this.DsAwsInstance.AwsContainer.VpcId, Class = "popup", Rel = this.DsAwsInstance.AwsContainer.AssetId.ToString(), Url = (global::LS.General.PathPrefix() + ("Asset.aspx?AssetID=" + this.DsAwsInstance.AwsContainer.AssetId.ToString()))}));
    
                __w.Write("\r\n                ");
    // The region is URL-encoded twice into the query, once at the end of the title and once as
    // @AwsRegion. A value such as "us-east-1" passes through unchanged, while a space would become
    // "+".
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Region", Data = this.DsAwsInstance.Region, Url = (global::LS.General.PathPrefix() + ("Report/report.aspx?det=web50getassetsbyawsregion&title=All%20assets%20with%20AWS%20Region%20" 
                                        + (HttpUtility.UrlEncode(this.DsAwsInstance.Region) + ("&@AwsRegion=" + HttpUtility.UrlEncode(this.DsAwsInstance.Region)))))}));
    
                __w.Write("\r\n                ");
    // Same pattern as the region row, with the availability zone filling both the title and the
    // @AwsAvailabilityZone parameter.
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Availability zone", Data = this.DsAwsInstance.AvailabilityZone, Url = (global::LS.General.PathPrefix() + ("Report/report.aspx?det=web50getassetsbyawsavailibilityzone&title=All%20assets%20with%20AWS%20availibility%20zone%20" 
                                        + (HttpUtility.UrlEncode(this.DsAwsInstance.AvailabilityZone) + ("&@AwsAvailabilityZone=" + HttpUtility.UrlEncode(this.DsAwsInstance.AvailabilityZone)))))}));
    
                __w.Write("\r\n                ");
    // The subnet row appears only when a subnet is attached and carries no link.
    if ((this.DsAwsInstance.AwsSubnet != null)) {
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Subnet", Data = this.DsAwsInstance.AwsSubnet.SubnetId}));
    
                __w.Write("\r\n                ");
    }
    
    // The host row appears only with a host attached. The title uses the encoded HostId, while the
    // @AwsHostId parameter uses the numeric AwsHostId.
    if ((this.DsAwsInstance.AwsHost != null)) {
    __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {Title = "Host", Data = this.DsAwsInstance.AwsHost.HostId, Url = (global::LS.General.PathPrefix() + ("Report/report.aspx?det=web50getassetsbyawshostid&title=All%20assets%20with%20host%20" 
                                            + (HttpUtility.UrlEncode(this.DsAwsInstance.AwsHost.HostId) + ("&@AwsHostId=" + this.DsAwsInstance.AwsHostId.ToString()))))}));
    
                __w.Write("\r\n                ");
    }
    
                __w.Write("\r\n            </tbody>\r\n       </table>\r\n    ");
    }
    
    }

        }
        
        /// <summary>
        /// Order matters: base setup runs first, then the render delegate is installed and the
        /// stored dependencies attached. Input validation is switched on last, so later reads of
        /// query, form or cookie values by the page are checked.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.asset_summary_aws_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant instead of computing a hash.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 813972334;
        }
        
        /// <summary>
        /// Passes the request straight to the base page, which runs the lifecycle that calls
        /// FrameworkInitialize and ends in the render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
