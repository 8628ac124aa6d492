/*
 * Builds the tree of Azure resources that a widget shows, and the checkbox tree that decides which
 * branches appear in it. On load the page checks the widget-creation permission. If the base
 * control is in save state, it saves the posted checkbox and height values, then reads the state
 * back into an AzureWidgetSettings. Resource groups from the repository are grouped by
 * subscription, and the Configure methods nest them: subscription, then resource group, then
 * virtual machines, networks, disks and security groups, each with its own children. Every
 * Configure method reads the shared Settings field, so Settings must be assigned before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers.Azure;
using LS.Models.Azure;
using LS.Models.WidgetBuilder;
using LS.Widgets;

public partial class Widgets_AzureOverview : BaseControl
{
    #region private constants

    private const string CheckboxNamePrefix = "show";

    /// <summary>
    /// Each node kind has up to three constants: a Name that goes into DisplayPrintItem.Name, an
    /// image file name used as IconPath, and a Text label that container nodes print with a count,
    /// such as "Resource Groups (4)".
    /// </summary>
    private const string ResourceGroupName = "ResourceGroups";
    private const string ResourceGroupImage = "azureResourceGroup.png";
    private const string ResourceGroupText = "Resource Groups";

    private const string SubscriptionName = "Subscriptions";
    private const string SubscriptionImage = "subscription.png";
    private const string SubscriptionText = "Subscriptions";

    private const string VirtualMachineName = "VirtualMachines";
    private const string VirtualMachineImage = "azureVm.png";
    private const string VirtualMachineText = "Virtual Machines";

    private const string NetworkInterfaceImage = "azureNetworkInterface.png";
    private const string NetworkInterfaceText = "Network Interfaces";
    private const string NetworkInterfaceName = "NetworkInterfaces";

    private const string DiskImage = "azureDisk.png";
    private const string DiskText = "Disks";

    private const string SecurityGroupImage = "networkSecurityGroup.png";
    private const string SecurityGroupText = "Network Security Groups";

    private const string ExtensionImage = "azureExtension.png";
    private const string ExtensionText = "Extensions";

    private const string NetworkText = "Virtual Networks";
    private const string NetworkImage = "azureVirtualNetwork.png";
    private const string NetworkName = "Networks";
    
    private const string ResourceGroupDiskName = "ResourceGroupDisks";
    private const string SecurityGroupName = "SecurityGroups";
    private const string VirtualMachineDiskName = "VirtualMachineDisks";
    private const string ExtensionName = "Extensions";

    private const string SubnetImage = "azureSubnet.png";
    private const string SubnetName = "Subnets";
    private const string SubnetText = "Subnets";

    private const string SecurityRuleImage = "azureSecurityRule.png";
    private const string SecurityRuleName = "SecurityRules";
    private const string SecurityRuleText = "Security Rules";

    /// <summary>
    /// Report triples hold the report name, a title that may contain a {0} slot, and the parameter
    /// name that the item's value is passed under.
    /// </summary>
    private const string ExtensionReportName = "web50AzureVirtualMachineExtension";
    private const string ExtensionReportTitle = "Azure: Virtual Machines with extension {0}";
    private const string ExtensionReportVariable = "@ExtensionName";

    /// <summary>
    /// The all-subscriptions report has no variable, because it is attached to the top container
    /// rather than to one subscription.
    /// </summary>
    private const string AllSubscriptionsReportName = "web50repAzureResourcesForSubscriptions";
    private const string AllSubscriptionsReportTitle = "Azure: Asset resources for subscriptions";

    private const string SubscriptionReportName = "web50AzureResourcesForSubscription";
    private const string SubscriptionReportTitle = "Azure: Asset resources for subscription {0}";
    private const string SubscriptionReportVariable = "@SubscriptionId";

    private const string ResourceGroupsForSubscriptionReportName = "web50AzureResourceGroup";
    private const string ResourceGroupsForSubscriptionReportTitle = "Azure: Asset resources for subscription {0}";
    private const string ResourceGroupsForSubscriptionReportVariable = "@SubscriptionId";

    private const string VirtualMachinesForResourceGroupReportName = "web50AzureVirtualMachine";
    private const string VirtualMachinesForResourceGroupReportTitle = "Azure: Virtual Machines for Resource Group {0}";
    private const string VirtualMachinesForResourceGroupReportVariable = "@ResourceGroupId";

    #endregion

    #region private variables

    /// <summary>
    /// Created in Page_Load with a new AzureRepository. It is used only there, to fetch resource
    /// groups together with their sub-data.
    /// </summary>
    private AzureController _azureController;

    #endregion

    #region public variables

    public WidgetBuilder WidgetBuilder;

    /// <summary>
    /// Both lists start empty so they are never null before Page_Load replaces them at its end.
    /// </summary>
    public List<DisplayPrintItem> DisplayPrintItems = new List<DisplayPrintItem>();
    public List<ConfigurationPrintItem> ConfigPrintItems = new List<ConfigurationPrintItem>();

    /// <summary>
    /// Starts as a default instance and is replaced by GetSettings in Page_Load. Every Configure
    /// method reads it, so the replacement must happen before they are called.
    /// </summary>
    public AzureWidgetSettings Settings = new AzureWidgetSettings();

    #endregion

    #region base methods

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs first, so no state is saved and no Azure data is loaded for a
        // user without widget-creation rights.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.WidgetCreation);

        _azureController = new AzureController(new LS.DAL.AzureRepository());

        WidgetBuilder = new WidgetBuilder();
        
        // The current handler is cast to BaseControl and supplies the form action and the state
        // storage. The cast throws if the handler is some other type.
        var bc = (BaseControl) HttpContext.Current.CurrentHandler;
        widgetForm.Action = bc.FormAction;
        // Saving happens before GetSettings, so the settings built below are read after the
        // freshly written State has been saved.
        if (bc.IsSaveState())
        {
            SaveConfiguration(bc);
        }

        // Groups the resource groups by SubscriptionId. Each dictionary key is one subscription,
        // and each value list is non-empty because GroupBy never yields empty groups.
        var resourceGroups = _azureController
            .GetResourceGroupsWithSubData()
            .GroupBy(group => group.SubscriptionId)
            .ToDictionary(x => x.Key, x => x.ToList());



        // Settings must be assigned before the two Configure calls below, since both read its
        // flags.
        Settings = GetSettings(bc);
        DisplayPrintItems = ConfigureSubscriptionPrintItems(resourceGroups);
        ConfigPrintItems = ConfigureConfigurationPrintItems();
    }

    private void SaveConfiguration(BaseControl bc)
    {
        // Replaces any earlier State with a fresh "state" element. Element names here must match
        // the names GetSettings looks up and the checkbox Names in
        // ConfigureConfigurationPrintItems.
        bc.State = new System.Xml.Linq.XElement("state", "");
        // A checked HTML checkbox posts "on", and an unchecked one is not posted at all. Request
        // then returns null, the comparison gives false, and XElement stores the bool as "true" or
        // "false".
        bc.State.Add(new System.Xml.Linq.XElement("showSubscriptions", Request["showSubscriptions"] == "on"));
        bc.State.Add(new System.Xml.Linq.XElement("showResourceGroups", Request["showResourceGroups"] == "on"));
        bc.State.Add(new System.Xml.Linq.XElement("showVirtualMachines", Request["showVirtualMachines"] == "on"));
        bc.State.Add(new System.Xml.Linq.XElement("showNetworkInterfaces", Request["showNetworkInterfaces"] == "on"));
        bc.State.Add(new System.Xml.Linq.XElement("showVirtualMachineDisks", Request["showVirtualMachineDisks"] == "on"));
        bc.State.Add(new System.Xml.Linq.XElement("showExtensions", Request["showExtensions"] == "on"));
        bc.State.Add(new System.Xml.Linq.XElement("showNetworks", Request["showNetworks"] == "on"));
        bc.State.Add(new System.Xml.Linq.XElement("showResourceGroupDisks", Request["showResourceGroupDisks"] == "on"));
        bc.State.Add(new System.Xml.Linq.XElement("showSecurityGroups", Request["showSecurityGroups"] == "on"));
        bc.State.Add(new System.Xml.Linq.XElement("showSecurityRules", Request["showSecurityRules"] == "on"));
        bc.State.Add(new System.Xml.Linq.XElement("showSubnets", Request["showSubnets"] == "on"));
        bc.State.Add(new System.Xml.Linq.XElement("defaultexpanded", Request["defaultexpanded"] == "on"));

        // int.TryParse leaves height at 0 when parsing fails, so non-numeric input ends up as
        // "auto".
        int height = 0;
        if (!string.IsNullOrEmpty(Request["height"]))
        {
            int.TryParse(Request["height"], out height);
        }
        // Only heights above 100 are kept. For example, "250" is stored as "250", while "80",
        // "100" or an empty field are stored as "auto".
        bc.State.Add(new System.Xml.Linq.XElement("height", height > 100 ? height.ToString() : "auto"));
        bc.SaveState();
    }

    private AzureWidgetSettings GetSettings(BaseControl bc)
    {
        // Reloads State from storage before reading it. On a save request this follows SaveState
        // in SaveConfiguration.
        bc.LoadState();
        if (bc.State != null)
        {
            // Any flag whose element is missing defaults to true, so older or partial state shows
            // every branch. bool.Parse expects the "true"/"false" text that SaveConfiguration
            // writes.
            return new AzureWidgetSettings()
            {
                DefaultExpanded = (bc.State.Element("defaultexpanded") != null) ? bool.Parse(bc.State.Element("defaultexpanded").Value) : true,
                Height = (bc.State.Element("height") != null && bc.State.Element("height").Value != "auto") ? int.Parse(bc.State.Element("height").Value) : 0,
                ShowExtension = (bc.State.Element("showExtensions") != null) ? bool.Parse(bc.State.Element("showExtensions").Value) : true,
                ShowNetwork = (bc.State.Element("showNetworks") != null) ? bool.Parse(bc.State.Element("showNetworks").Value) : true,
                ShowNetworkInterface = (bc.State.Element("showNetworkInterfaces") != null) ? bool.Parse(bc.State.Element("showNetworkInterfaces").Value) : true,
                ShowResourceGroup = (bc.State.Element("showResourceGroups") != null) ? bool.Parse(bc.State.Element("showResourceGroups").Value) : true,
                ShowResourceGroupDisk = (bc.State.Element("showResourceGroupDisks") != null) ? bool.Parse(bc.State.Element("showResourceGroupDisks").Value) : true,
                ShowSecurityGroup = (bc.State.Element("showSecurityGroups") != null) ? bool.Parse(bc.State.Element("showSecurityGroups").Value) : true,
                ShowSubscription = (bc.State.Element("showSubscriptions") != null) ? bool.Parse(bc.State.Element("showSubscriptions").Value) : true,
                ShowVirtualMachine = (bc.State.Element("showVirtualMachines") != null) ? bool.Parse(bc.State.Element("showVirtualMachines").Value) : true,
                ShowVirtualMachineDisk = (bc.State.Element("showVirtualMachineDisks") != null) ? bool.Parse(bc.State.Element("showVirtualMachineDisks").Value) : true,
                ShowSecurityRule = (bc.State.Element("showSecurityRules") != null) ? bool.Parse(bc.State.Element("showSecurityRules").Value) : true,
                ShowSubnet = (bc.State.Element("showSubnets") != null) ? bool.Parse(bc.State.Element("showSubnets").Value) : true
            };
        }
        // With no stored state, the class's own defaults apply.
        return new AzureWidgetSettings();
    }

    #endregion

    #region configure display menu

    /// <summary>
    /// Returns a one-item list whose single container node holds one child per name. Callers can
    /// AddRange the result straight into a parent's children. An empty name list still yields a
    /// container labelled with "(0)".
    /// </summary>
    private List<DisplayPrintItem> ConfigureSimplePrintItems(List<string> itemNames, string collectionText, string collectionName, string iconPath,
        string reportName = null, string reportTitle = null, string reportVariable = null)
    {
        var container = new List<DisplayPrintItem>();
        var children = new List<DisplayPrintItem>();

        foreach (string itemName in itemNames)
        {
            var itemReportTitle = reportTitle;
            // A title with a {0} slot is formatted per child. For example, ExtensionReportTitle
            // with an extension named "extA" becomes "Azure: Virtual Machines with extension
            // extA". A title without a slot is copied unchanged.
            if (!string.IsNullOrWhiteSpace(reportTitle) && reportTitle.Contains("{0}"))
            {
                itemReportTitle = string.Format(reportTitle, itemName);
            }
            // Leaf children get the report name, title and variable but no ReportValue and no
            // Name.
            children.Add(new DisplayPrintItem()
            {
                Text = itemName,
                IconPath = iconPath,
                Show = Settings.DefaultExpanded,
                IsToggleOpen = Settings.DefaultExpanded,
                ReportName = reportName,
                ReportTitle = itemReportTitle,
                ReportVariable = reportVariable
            });
        }

        // The container carries the count and Name but no report fields, so only its children link
        // to reports.
        container.Add(new DisplayPrintItem()
        {
            Name = collectionName,
            Text = string.Format("{0} ({1})", collectionText, itemNames.Count),
            IconPath = iconPath,
            Show = Settings.DefaultExpanded,
            Children = children,
            IsToggleOpen = Settings.DefaultExpanded,
        });

        return container;
    }

    /// <summary>
    /// Produces one subscription node per dictionary key. These nodes go under a counted top
    /// container only when ShowSubscription is set, so with that flag off the method returns an
    /// empty list and the whole tree is hidden.
    /// </summary>
    public List<DisplayPrintItem> ConfigureSubscriptionPrintItems(Dictionary<string, List<ResourceGroup>> resourceGroupsPerSubscription)
    {
        var container = new List<DisplayPrintItem>();
        var subscriptions = new List<DisplayPrintItem>();

        foreach (var subscription in resourceGroupsPerSubscription)
        {
            // With ShowResourceGroup off, subscriptions are still listed but have no children.
            var resourceGroups = Settings.ShowResourceGroup ? ConfigureResourceGroupPrintItems(subscription.Value) : new List<DisplayPrintItem>();

            // The title takes the first group's SubscriptionId. When the dictionary comes from the
            // GroupBy in Page_Load, that equals the key and the list is never empty.
            subscriptions.Add(new DisplayPrintItem()
            {
                Name = SubscriptionName,
                Text = subscription.Key,
                IconPath = SubscriptionImage,
                Show = Settings.DefaultExpanded,
                Children = resourceGroups,
                IsToggleOpen = Settings.DefaultExpanded,
                ReportTitle = string.Format("Azure: Asset resources for subscription {0}", subscription.Value.Count > 0 ? subscription.Value.First().SubscriptionId : string.Empty),
                ReportName = SubscriptionReportName,
                ReportVariable = SubscriptionReportVariable,
            });
        }

        if (Settings.ShowSubscription)
        {
            // The top container is always shown (Show = true), while its toggle state still
            // follows DefaultExpanded.
            container.Add(new DisplayPrintItem()
            {
                Name = "SubscriptionsContainer",
                Text = string.Format("{0} ({1})", SubscriptionText, resourceGroupsPerSubscription.Count),
                IconPath = SubscriptionImage,
                Show = true,
                Children = subscriptions,
                IsToggleOpen = Settings.DefaultExpanded,
                ReportName = AllSubscriptionsReportName,
                ReportTitle = AllSubscriptionsReportTitle,
            });
        }

        return container;
    }

    /// <summary>
    /// Builds one node per resource group, each with up to four counted sub-containers in a fixed
    /// order: virtual machines, networks, disks, then security groups. The whole list is wrapped in
    /// a container that links to the per-subscription report.
    /// </summary>
    public List<DisplayPrintItem> ConfigureResourceGroupPrintItems(List<ResourceGroup> resourceGroups)
    {
        var container = new List<DisplayPrintItem>();
        var allGroups = new List<DisplayPrintItem>();

        foreach (var resourceGroup in resourceGroups)
        {
            var subGroups = new List<DisplayPrintItem>();

            // resource group data
            resourceGroup.VirtualMachines.ForEach(x => x.ResourceGroup = resourceGroup);
            // A sub-container is added only when its collection is non-empty and its flag is on,
            // so empty kinds leave no "(0)" node here.
            if (resourceGroup.VirtualMachines.Count > 0 && Settings.ShowVirtualMachine)
            {
                subGroups.AddRange(ConfigureVirtualMachinePrintItems(resourceGroup.VirtualMachines));
            }

            if (resourceGroup.Networks.Count > 0 && Settings.ShowNetwork)
            {
                subGroups.AddRange(ConfigureNetworkPrintItems(resourceGroup.Networks));
            }

            if (resourceGroup.Disks.Count > 0 && Settings.ShowResourceGroupDisk)
            {
                subGroups.AddRange(ConfigureSimplePrintItems(
                    resourceGroup.Disks.Select(x => x.Name).ToList(),
                    DiskText,
                    ResourceGroupDiskName,
                    DiskImage));
            }

            if (resourceGroup.NetworkSecurityGroups.Count > 0 && Settings.ShowSecurityGroup)
            {
                subGroups.AddRange(ConfigureSecurityGroupPrintItems(resourceGroup.NetworkSecurityGroups));
            }

            // Resource group nodes are marked as assets and carry the group's AssetId.
            allGroups.Add(new DisplayPrintItem()
            {
                Name = ResourceGroupName,
                Text = resourceGroup.Name,
                IconPath = ResourceGroupImage,
                Show = Settings.DefaultExpanded,
                Children = subGroups,
                IsToggleOpen = Settings.DefaultExpanded,
                IsAsset = true,
                AssetId = resourceGroup.AssetId
            });
        }

        // The report value is the first group's SubscriptionId. This assumes every group in the
        // list shares one subscription, which holds for the lists built in Page_Load. An empty
        // list gives a null value and a title with an empty slot.
        container.Add(new DisplayPrintItem()
        {
            Name = "ResourceGroupsContainer",
            Text = string.Format("{0} ({1})", ResourceGroupText, resourceGroups.Count),
            IconPath = ResourceGroupImage,
            Show = Settings.DefaultExpanded,
            Children = allGroups,
            IsToggleOpen = Settings.DefaultExpanded,
            ReportName = ResourceGroupsForSubscriptionReportName,
            ReportTitle = string.Format("Azure: Asset resources for subscription {0}",
                resourceGroups.Count > 0 ? resourceGroups.First().SubscriptionId : string.Empty),
            ReportVariable = ResourceGroupsForSubscriptionReportVariable,
            ReportValue = resourceGroups.Count > 0 ? resourceGroups.First().SubscriptionId : null
        });
        return container;
    }

    /// <summary>
    /// For each virtual machine, adds counted containers for network interfaces, data disks and
    /// extensions when they are non-empty and enabled. The machines are then wrapped in a container
    /// linked to the per-resource-group report.
    /// </summary>
    public List<DisplayPrintItem> ConfigureVirtualMachinePrintItems(List<AzureVirtualMachine> virtualMachines)
    {
        var container = new List<DisplayPrintItem>();
        var allMachines = new List<DisplayPrintItem>();

        foreach (var virtualMachine in virtualMachines)
        {
            var subMachineItem = new List<DisplayPrintItem>();

            if (virtualMachine.NetworkInterfaces.Count > 0 && Settings.ShowNetworkInterface)
            {
                subMachineItem.AddRange(ConfigureSimplePrintItems(
                    virtualMachine.NetworkInterfaces.Select(x => x.Name).ToList(),
                    NetworkInterfaceText, NetworkInterfaceName,
                    NetworkInterfaceImage));
            }
            // Data disk labels come from the nested Disk object's Name rather than from the data
            // disk entry itself.
            if (virtualMachine.DataDisks.Count > 0 && Settings.ShowVirtualMachineDisk)
            {
                subMachineItem.AddRange(ConfigureSimplePrintItems(
                    virtualMachine.DataDisks.Select(x => x.Disk.Name).ToList(),
                    DiskText,
                    VirtualMachineDiskName,
                    DiskImage));
            }
            // Only extensions pass report arguments, so each extension leaf links to the report
            // filtered by that extension's name.
            if (virtualMachine.Extensions.Count > 0 && Settings.ShowExtension)
            {
                subMachineItem.AddRange(ConfigureSimplePrintItems(
                    virtualMachine.Extensions.Select(x => x.Name).ToList(),
                    ExtensionText,
                    ExtensionName,
                    ExtensionImage,
                    ExtensionReportName,
                    ExtensionReportTitle,
                    ExtensionReportVariable));
            }

            allMachines.Add(new DisplayPrintItem()
            {
                Name = VirtualMachineName,
                Text = virtualMachine.Name,
                IconPath = VirtualMachineImage,
                Show = Settings.DefaultExpanded,
                Children = subMachineItem,
                IsToggleOpen = Settings.DefaultExpanded,
                IsAsset = true,
                AssetId = virtualMachine.AssetId
            });
        }

        // The title and value come from the first machine only. This assumes all machines share
        // one resource group and that ResourceGroup was set by the caller. For example, a first
        // machine in a group named "rg1" gives "Azure: Virtual Machines for Resource Group rg1".
        container.Add(new DisplayPrintItem()
        {
            Name = "VirtualMachinesContainer",
            Text = string.Format("{0} ({1})", VirtualMachineText, virtualMachines.Count),
            IconPath = VirtualMachineImage,
            Show = Settings.DefaultExpanded,
            Children = allMachines,
            IsToggleOpen = Settings.DefaultExpanded,
            ReportName = VirtualMachinesForResourceGroupReportName,
            ReportTitle = string.Format(VirtualMachinesForResourceGroupReportTitle, virtualMachines.Count > 0 ? virtualMachines.First().ResourceGroup.Name : string.Empty),
            ReportVariable = VirtualMachinesForResourceGroupReportVariable,
            ReportValue = virtualMachines.Count > 0 ? virtualMachines.First().ResourceGroupId.ToString() : null
        });

        return container;
    }

    /// <summary>
    /// Each security group gets a rules container whenever ShowSecurityRule is on, even with no
    /// rules, which shows "Security Rules (0)". The outer container reuses SecurityGroupName as its
    /// Name, the same as each group node.
    /// </summary>
    private List<DisplayPrintItem> ConfigureSecurityGroupPrintItems(List<NetworkSecurityGroup> securityGroups)
    {
        var container = new List<DisplayPrintItem>();
        var allGroups = new List<DisplayPrintItem>();

        foreach (var securityGroup in securityGroups)
        {
            var subGroups = Settings.ShowSecurityRule ? ConfigureSimplePrintItems(securityGroup.SecurityRules.Select(x => x.Name).ToList(),
                SecurityRuleText,
                SecurityRuleName,
                SecurityRuleImage) : new List<DisplayPrintItem>();

            allGroups.Add(new DisplayPrintItem()
            {
                Name = SecurityGroupName,
                Text = securityGroup.Name,
                IconPath = SecurityGroupImage,
                Show = Settings.DefaultExpanded,
                IsToggleOpen = Settings.DefaultExpanded,
                Children = subGroups
            });
        }

        container.Add(new DisplayPrintItem()
        {
            Name = SecurityGroupName,
            Text = string.Format("{0} ({1})", SecurityGroupText, securityGroups.Count),
            Children = allGroups,
            IconPath = SecurityGroupImage,
            Show = Settings.DefaultExpanded,
            IsToggleOpen = Settings.DefaultExpanded,
        });
        return container;
    }

    /// <summary>
    /// Mirrors the security group layout for networks and subnets. Subnet containers are built
    /// whenever ShowSubnet is on, even with zero subnets. The outer container sets no Name.
    /// </summary>
    private List<DisplayPrintItem> ConfigureNetworkPrintItems(List<Network> networks)
    {
        var container = new List<DisplayPrintItem>();
        var nets = new List<DisplayPrintItem>();

        foreach (var network in networks)
        {
            var subnets = Settings.ShowSubnet ? ConfigureSimplePrintItems(network.Subnets.Select(subnet => subnet.Name).ToList(),
                SubnetText,
                SubnetName,
                SubnetImage) : new List<DisplayPrintItem>();

            nets.Add(new DisplayPrintItem()
            {
                Name = NetworkName,
                Text = network.Name,
                IconPath = NetworkImage,
                Show = Settings.DefaultExpanded,
                IsToggleOpen = Settings.DefaultExpanded,
                Children = subnets
            });
        }

        container.Add(new DisplayPrintItem()
        {
            Text = string.Format("{0} ({1})", NetworkText, networks.Count),
            Children = nets,
            IconPath = NetworkImage,
            Show = Settings.DefaultExpanded,
            IsToggleOpen = Settings.DefaultExpanded,
        });

        return container;
    }

    #endregion

    #region configure menu

    /// <summary>
    /// Builds the checkbox tree that posts back to SaveConfiguration. Each Name is the request key
    /// read there, and each IsChecked reflects the current Settings. The nesting matches the
    /// display tree: subscriptions, then resource groups, then virtual machines, networks, disks
    /// and security groups, each with their own options. The defaultexpanded and height fields are
    /// not part of this tree.
    /// </summary>
    public List<ConfigurationPrintItem> ConfigureConfigurationPrintItems()
    {
        var configurationItems = new List<ConfigurationPrintItem>();

        // Despite the variable name, this list holds the three options nested under virtual
        // machines: network interfaces, virtual machine disks and extensions.
        var resourceGroups = new List<ConfigurationPrintItem>();
        resourceGroups.Add(new ConfigurationPrintItem { Name = "showNetworkInterfaces", Text = NetworkInterfaceText, IconPath = NetworkInterfaceImage, IsChecked = Settings.ShowNetworkInterface });
        resourceGroups.Add(new ConfigurationPrintItem { Name = "showVirtualMachineDisks", Text = DiskText, IconPath = DiskImage, IsChecked = Settings.ShowVirtualMachineDisk });
        resourceGroups.Add(new ConfigurationPrintItem { Name = "showExtensions", Text = "Extensions", IconPath = ExtensionImage, IsChecked = Settings.ShowExtension });
        
        // Holds the subnet option nested under networks.
        var subScriptions = new List<ConfigurationPrintItem>();
        subScriptions.Add(new ConfigurationPrintItem { Name = "showSubnets", Text = "Subnets", IconPath = SubnetImage, IsChecked = Settings.ShowSubnet });

        var securityGroups = new List<ConfigurationPrintItem>();
        securityGroups.Add(new ConfigurationPrintItem { Name = "showSecurityRules", Text = SecurityRuleText, IconPath = SecurityRuleImage, IsChecked = Settings.ShowSecurityRule });
        
        // The four resource-group-level options. Their order here does not affect the display
        // order, which is fixed in ConfigureResourceGroupPrintItems.
        var children = new List<ConfigurationPrintItem>();
        children.Add(new ConfigurationPrintItem { Name = "showVirtualMachines", Text = VirtualMachineText, IconPath = VirtualMachineImage, Children=resourceGroups, IsChecked = Settings.ShowVirtualMachine });
        children.Add(new ConfigurationPrintItem { Name = "showNetworks", Text = NetworkText, IconPath = NetworkImage, IsChecked = Settings.ShowNetwork, Children=subScriptions });
        children.Add(new ConfigurationPrintItem { Name = "showResourceGroupDisks", Text = DiskText, IconPath = DiskImage, IsChecked = Settings.ShowResourceGroupDisk });
        children.Add(new ConfigurationPrintItem { Name = "showSecurityGroups", Text = SecurityGroupText, IconPath = SecurityGroupImage, IsChecked = Settings.ShowSecurityGroup, Children=securityGroups });
        
        var subscriptionChildren = new List<ConfigurationPrintItem>();
        subscriptionChildren.Add(new ConfigurationPrintItem { Name = "showResourceGroups", Text = ResourceGroupText, IconPath = ResourceGroupImage, Children=children, IsChecked = Settings.ShowResourceGroup });
        // The single root node is returned in a one-item list, like the display methods.
        configurationItems.Add(new ConfigurationPrintItem { Name = "showSubscriptions", Text = SubscriptionText, IconPath = SubscriptionImage, Children=subscriptionChildren, IsChecked = Settings.ShowSubscription });
        
        return configurationItems;
    }

    #endregion
}
