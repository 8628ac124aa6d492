/*
 * Renders a configurable dashboard widget that summarises the cached Azure subscriptions and their
 * imported devices and assets as a tree of print items, in an overview, details or count view.
 * FrameworkInitialize wires the page render to RenderPage, which writes the collapse and toggle
 * scripts and then renders the form. The form's own render delegate, RenderWidgetForm, writes the
 * edit panel and the display area. Page_Prerender must run first: it checks the license and builds
 * DisplayPrintItems from the Azure cache according to Settings.ActiveView, and rendering turns
 * those items into HTML. InitializeSettings copies posted values back into Settings, and
 * SettingsPrintJob builds the settings form items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Azure;
using LS.Cloud.Azure;
using LS.Controllers;
using LS.Enums;
using LS.Models;
using LS.Models.Azure;
using LS.Models.WidgetBuilder;
using LS.Queries.Azure.Api;
using LS.Queries.Azure.Api.Filters;
using LS.Queries.Azure.Devices;
using LS.Queries.Azure.Subscription;
using LS.WS;
using Newtonsoft.Json.Linq;
using AzureEnums = LS.Enums.Azure;

public class Widgets_AzureOverview : ConfigurableWidget<AzureWidgetSettings>
{
    protected HtmlForm widgetForm;
    protected Button save;

    /// <summary>
    /// Created empty by Page_Prerender and rendered as the configuration section of the edit panel.
    /// </summary>
    public List<PrintItem> ConfigPrintItems { get; set; }
    /// <summary>
    /// Built by Page_Prerender; holds error paragraphs and the subscription containers, and stays
    /// null when the license check fails.
    /// </summary>
    public List<PrintItem> DisplayPrintItems { get; set; }

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        EnableViewState = false;
        InitializeCulture();

        save = new Button();
        save.ApplyStyleSheetSkin(this);
        save.CssClass = "widgetssavebutton";
        save.ID = "save";
        save.Text = "Save Settings";

        widgetForm = new HtmlForm();
        widgetForm.ID = "widgetForm";
        widgetForm.Target = "frmwidget";
        widgetForm.Controls.Add(save);
        // Form rendering goes through RenderWidgetForm, which also writes the display area below
        // the edit panel.
        widgetForm.SetRenderMethodDelegate(RenderWidgetForm);
        Controls.Add(widgetForm);

        SetRenderMethodDelegate(RenderPage);
        Request.ValidateInput();
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
    }

    protected void Page_Prerender(object sender, EventArgs e)
    {
        License license = (License)CacheController.GetFromCache(CacheItem.License);
        // Without feature access, the feature error page is executed in place and the method
        // returns before either list is created. RenderWidgetForm repeats this check before
        // touching DisplayPrintItems, so that order must be kept.
        if (!license.HasAccessToFeatures())
        {
            Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + ((int)FeatureFlag.Azure).ToString());
            return;
        }
        ConfigPrintItems = new List<PrintItem>();
        DisplayPrintItems = new List<PrintItem>();
        AzureApiData azureData =  (AzureApiData)CacheController.GetFromCache(CacheItem.AzureDeviceCache);

        AzureEnums.AzureAccountStatus status;
        // When the session check fails, an error paragraph is added ahead of any subscription
        // containers and processing continues with the cached data. AccessDenied gets a message
        // about credentials and the cache, and every other status gets a generic one.
        if (!azureData.ValidateAzureSession(true, out status))
        {
            switch (status)
            {
                case LS.Enums.Azure.AzureAccountStatus.AccessDenied:

                    DisplayPrintItems.Add(new PrintItem(PrintType.Paragraph)
                    {
                        PCustomClass = "error",
                        Message = "Invalid refresh token. Please update your credentials and refresh the entire cache.",

                    });
                    break;
                default:
                    DisplayPrintItems.Add(new PrintItem(PrintType.Paragraph)
                    {
                        PCustomClass = "error",
                        Message = "Azure client not working. Invalid credentials?",
                        EscapePolicy = PrintItem.EscapePolicyLocation.Message,
                    });
                    break;
            }
        }
        
        // Builds a query from the device and asset filters in the settings and writes its text
        // straight to the response.
        IQuery query = new AzureApiQuery(Settings.DeviceFilters, Settings.AssetFilters);
        Response.Write(query.GetQuery());
        
        // Any ActiveView value not listed falls into the default label and renders as the overview
        // view.
        switch (Settings.ActiveView)
        {
            default:
            case AzureViewType.OverviewView:
                // Each subscription gets its own container holding a header item with a collapse
                // icon and the HTML-encoded name. Under it come a record and item list for devices
                // and for assets, or a no-items line when that collection is empty.
                foreach (AzureSubscriptionModel subscription in azureData.Subscriptions)
                {
                    PrintItem parentContainer = new PrintItem(PrintType.Self, "SubscriptionsContainer");
                    PrintItem subItem = new PrintItem(PrintType.Undefined)
                    {
                        Status = Status.None,
                        Message =
                            "<img src=\"" + General.PathPrefix() + "images/menu.png\" class=\"collapseRegion\" style=\"vertical-align: middle;margin-right: 3px; margin-left: -13px;\"/> " +
                            "Subscription " +
                            HttpUtility.HtmlEncode(subscription.Name)
                    };
                    if (subscription.Devices.Count > 0)
                    {
                        subItem.Children.Add(new PrintItem(PrintType.Record, subscription.Devices.Count, "devices found", "Azure devices imported in Miletra database")
                        {
                            Status = Status.Warning
                        });
                        // With ShowOverview set, the overview items are filtered by ShowDevice;
                        // otherwise the unfiltered overview is added.
                        subItem.Children.AddRange(Settings.ShowOverview ? subscription.OverviewPrintItems(LS.Enums.Azure.DeviceType.Device, Settings.ShowDevice) : subscription.OverviewPrintItems());
                    }
                    else
                    {
                        subItem.Children.Add(new PrintItem(PrintType.ListItem, "No devices found in this subscription!"));
                    }
                    if (subscription.Assets.Count > 0)
                    {
                        subItem.Children.Add(new PrintItem(PrintType.Record, subscription.Assets.Count, "assets found", "Azure assets imported in Miletra database")
                        {
                            Status = Status.Success
                        });
                        // With ShowOverview set, ShowAsset is passed as the filter; otherwise the
                        // unfiltered overview is added.
                        subItem.Children.AddRange(Settings.ShowOverview ? subscription.OverviewPrintItems(LS.Enums.Azure.DeviceType.Device, Settings.ShowAsset) : subscription.OverviewPrintItems());
                    }
                    else
                    {
                        subItem.Children.Add(new PrintItem(PrintType.ListItem, "No assets found in this subscription!"));
                    }
                    parentContainer.Children.Add(subItem);
                    // Each container takes its initial expanded state from the DefaultExpanded
                    // setting.
                    parentContainer.IsDefaultExpanded = Settings.DefaultExpanded;
                    DisplayPrintItems.Add(parentContainer);
                }

                break;
            case AzureViewType.DetailsView:
                // scanTime becomes the latest universal update time of any asset linked to any
                // device across all subscriptions. It stays DateTime.MinValue when no linked
                // device has a matching row.
                DateTime scanTime = DateTime.MinValue;
                foreach (AzureSubscriptionModel subscription in azureData.Subscriptions)
                {
                    foreach (object deviceO in subscription.Devices)
                    {
                        AzureDeviceModel deviceItem = (AzureDeviceModel)deviceO;

                        // Devices whose LSAssetID is -1 are skipped without a database lookup.
                        if(deviceItem.LSAssetID != -1)
                        {
                            DataTable dt = DB.GetDataTable("SELECT tblAssets.dateupdated " +
                                                        "FROM dbo.tblAssetAzure " +
                                                        "INNER JOIN tblAssets ON dbo.tblAssetAzure.AssetID = tblAssets.AssetID " +
                                                        "WHERE ObjectID = @0 " +
                                                        "ORDER BY dateupdated DESC", deviceItem.ObjectID);

                            // The query orders by dateupdated descending, so row 0 holds the
                            // newest update for this ObjectID.
                            if ((dt != null) && (dt.Rows.Count >= 1))
                            {
                                DateTime dateTimeWithTZ = Convert.ToDateTime(dt.Rows[0]["dateupdated"].ToString());
                                DateTime univTime = General.ConvertToUniversal(dateTimeWithTZ);

                                // Keeps the larger value: if one device converts to 08:00 and
                                // another to 09:30, scanTime ends at 09:30 whatever order they
                                // were visited in.
                                if(DateTime.Compare(scanTime, univTime) < 0)
                                {
                                    scanTime = univTime;
                                }
                            }
                        }
                    }
                }

                // In the details view, the scan date paragraph comes before all subscription
                // containers.
                DisplayPrintItems.Add(new PrintItem(PrintType.Paragraph) {Message = "Date of scan: " + scanTime.ToString() });

                foreach (AzureSubscriptionModel subscription in azureData.Subscriptions)
                {
                    
                    PrintItem parentContainer = new PrintItem(PrintType.Self, "SubscriptionsContainer");
                    PrintItem subItem = new PrintItem(PrintType.Undefined)
                    {
                        Status = Status.None,
                        Message =
                            "<img src=\"" + General.PathPrefix() + "images/menu.png\" class=\"collapseRegion\" style=\"vertical-align: middle;margin-right: 3px; margin-left: -13px;\"/> " +
                            "Subscription " +
                            HttpUtility.HtmlEncode(subscription.Name)
                    };
                    // Counts here come from the filtered sequences, so they reflect ShowDevice and
                    // ShowAsset rather than the full collections the overview view counts.
                    IEnumerable<AzureDeviceModel> filteredDevices  =  subscription.FilteredDevices(Settings.ShowDevice);
                    IEnumerable<AzureDeviceModel> filteredAssets  =  subscription.FilteredAssets(Settings.ShowAsset);
                    
                    if (filteredDevices.Count() > 0)
                    {
                        subItem.Children.Add(new PrintItem(PrintType.Record, filteredDevices.Count(), "devices found", "Azure devices imported in Miletra database")
                        {
                            Status = Status.Warning
                        });
                        // Detail items are produced with the same ShowDevice flag used to count
                        // them.
                        subItem.Children.AddRange(subscription.DetailPrintItems(Settings.ShowDevice));
                    }
                    else
                    {
                        subItem.Children.Add(new PrintItem(PrintType.ListItem, "No devices found in this subscription!"));
                    }
                    if (filteredAssets.Count() > 0)
                    {
                        subItem.Children.Add(new PrintItem(PrintType.Record, filteredAssets.Count(), "assets found", "Azure assets imported in Miletra database")
                        {
                            Status = Status.Success
                        });
                        subItem.Children.AddRange(subscription.DetailPrintItems(Settings.ShowAsset));
                    }
                    else
                    {
                        subItem.Children.Add(new PrintItem(PrintType.ListItem, "No assets found in this subscription!"));
                    }
                    parentContainer.Children.Add(subItem);
                    parentContainer.IsDefaultExpanded = Settings.DefaultExpanded;
                    DisplayPrintItems.Add(parentContainer);
                }
                break;
            case AzureViewType.CountView:
                // The count view shows only the filtered totals per subscription, with a warning
                // item in place of a zero count.
                foreach (AzureSubscriptionModel subscription in azureData.Subscriptions)
                {
                    PrintItem parentContainer = new PrintItem(PrintType.Self, "SubscriptionsContainer");
                    PrintItem subItem = new PrintItem(PrintType.Undefined)
                    {
                        Status = Status.None,
                        Message =
                            "<img src=\"" + General.PathPrefix() + "images/menu.png\" class=\"collapseRegion\" style=\"vertical-align: middle;margin-right: 3px; margin-left: -13px;\"/> " +
                            "Subscription " +
                            HttpUtility.HtmlEncode(subscription.Name)
                    };

                    // FilteredDevices is called again to get the count, so the filter is evaluated
                    // twice when any device passes.
                    if (subscription.FilteredDevices(Settings.ShowDevice).Count() > 0)
                        subItem.Children.Add(new PrintItem(PrintType.Record, subscription.FilteredDevices(Settings.ShowDevice).Count(), "devices found", "Azure devices imported in Miletra database"));

                    else
                        subItem.Children.Add(new PrintItem(PrintType.Undefined, "No devices imported from this subscription")
                        {
                            Status = Status.Warning
                        });

                    if (subscription.FilteredAssets(Settings.ShowAsset).Count() > 0)
                        subItem.Children.Add(new PrintItem(PrintType.Record, subscription.FilteredAssets(Settings.ShowAsset).Count(), "Assets found", "Azure Assets imported in Miletra database"));

                    else
                        subItem.Children.Add(new PrintItem(PrintType.Undefined, "No Assets imported from this subscription")
                        {
                            Status = Status.Warning
                        });

                    parentContainer.Children.Add(subItem);
                    parentContainer.IsDefaultExpanded = Settings.DefaultExpanded;
                    DisplayPrintItems.Add(parentContainer);
                }
                break;
        }
    }

    protected override void InitializeSettings(PrintItem containerToSave)
    {
        // A null container leaves Settings unchanged.
        if(containerToSave == null)
            return;
        
        // Each flag is true when any child with that name holds true, and false when no such child
        // exists.
        Settings.DefaultExpanded = containerToSave.GetNamedChildren("defaultexpanded").Any(p => (bool) p.Value);
        // First() needs a child named height; without one it throws InvalidOperationException.
        Settings.Height = WidgetBuilder.GetHeightFromPrintItem((PrintItem) containerToSave.GetNamedChildren("height").First());
        Settings.ShowDevice = containerToSave.GetNamedChildren("showDevice").Any(p => (bool)p.Value);
        Settings.ShowAsset = containerToSave.GetNamedChildren("showAsset").Any(p => (bool)p.Value);
        Settings.ShowOverview =containerToSave.GetNamedChildren("showOverview").Any(p => (bool)p.Value);
    }

   protected IPrintJob SettingsPrintJob(PrintItem containerToSave)
        {
            // The View options fieldset holds three bound checkboxes that render even when
            // unchecked. showDevice and showAsset start from the defaults, while showOverview gets
            // no initial value.
            List<PrintItem> views = new List<PrintItem>()
            {
                new PrintItem(PrintType.Section, "View options"){
                     Fieldset = true,
                     Children= new List<PrintItem>
                     {
                         new PrintItem(false, PrintType.CheckBox, null, "showOverview")
                         {
                             IsBound = true,
                             Options = PrintItem.Option.ForceRender,
                         },
                         new PrintItem(false, PrintType.CheckBox, null, "showDevice")
                         {
                             IsBound = true,
                             Value = AzureWidgetSettings.Default.ShowDevice,
                             Options = PrintItem.Option.ForceRender,
                         },
                         new PrintItem(false, PrintType.CheckBox, null, "showAsset")
                         {
                             IsBound = true,
                             Value = AzureWidgetSettings.Default.ShowAsset,
                             Options = PrintItem.Option.ForceRender,
                         },
                     }
                }
               
            };
            
            // The builder starts from the default settings, then adds the height field and the
            // container to save before building the settings view.
            IPrintJob printJob = new WidgetBuilder(AzureWidgetSettings.Default).
                IncludeHeight().
                CustomContainerToSave(containerToSave)
                .SettingsViewBuilder(9, "views");
            // Items are generated before the view section is appended, so the View options
            // fieldset lands after the generated items.
            printJob.GeneratePrintItems();
            printJob.PrintItems.AddRange(views);
            return printJob;
        }

    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        string id = TabControlID;
        string prefix = General.PathPrefix();

        // Each handler is detached before it is attached on the document, so re-rendering the
        // widget does not bind it twice. The collapse icons keep their state in jQuery data
        // 'collapsed' and swap between the expand and collapse images while showing or hiding
        // their direct child divs. The toggle-all link flips every region under its parent at once
        // and relabels itself. Ticking a .showCheckbox checks and enables the checkboxes in nested
        // item blocks, and unticking unchecks and disables them. That selector is not tied to the
        // widget ID, so it applies across the page.
        writer.Write(@"

<script nonce=""" + HttpUtility.HtmlEncode(SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $(document).off('click', '#azureContainer" + id + @" .collapseRegion');
    $(document).on('click', '#azureContainer" + id + @" .collapseRegion', function (e) {
        var collapsed = $(this).data('collapsed') == true;
        $(this).parent().find('.collapseRegion').each(function () {
            if (collapsed) {
                $(this).parent().find('> div').show();
                $(this).data('collapsed', false);
                $(this).attr('src', '" + prefix + @"images/collapse.gif');
            } else {
                $(this).parent().find('> div').hide();
                $(this).data('collapsed', true);
                $(this).attr('src', '" + prefix + @"images/expand.gif');
            }
        });
    });

    $(document).off('click', '#toggleAll" + id + @"');
    $(document).on('click', '#toggleAll" + id + @"', function (e) {
        e.preventDefault();
        var parent = $(this).parent();
        if ($(this).data(""expanded"") == true) {
            parent.find('.SubscriptionsContainer div').hide();
            $(this).data(""expanded"", false);
            parent.find('.collapseRegion').data('collapsed', true).attr('src', '" + prefix + @"images/expand.gif');
            $(this).html('Show all');
        } else {
            parent.find('.SubscriptionsContainer div').show();
            $(this).data(""expanded"", true);
            parent.find('.collapseRegion').data('collapsed', false).attr('src', '" + prefix + @"images/collapse.gif');
            $(this).html('Hide all');
        }
    });

    $(document).off('click', '.showCheckbox');
    $(document).on('click', '.showCheckbox', function (e) {
        var isChecked = $(this).prop('checked');
        $(this).parent().find(""div.itemBlock .showCheckbox"").each(function() {
            if (isChecked) {
                $(this).prop('checked', true).removeAttr('disabled');
            } else {
                $(this).prop('checked', false).attr('disabled', 'disabled');
            }
        });
    });
</script>

");
        // Rendering the form runs RenderWidgetForm, which writes both the edit panel and the
        // display area.
        widgetForm.RenderControl(writer);
        writer.Write("\r\n");
    }

    private void RenderWidgetForm(HtmlTextWriter writer, Control container)
    {
        string id = TabControlID;
        // A height of 0 shows as auto; any other value shows as the number, e.g. 250 stays 250 in
        // the input while the display container below gets 250px.
        string heightSetting = Settings.Height == 0 ? "auto" : Settings.Height.ToString();

        writer.Write("\r\n    <div class=\"editpanel\" style=\"display: none; padding: 4px;\" id=\"editPanel" + id + "\">\r\n        <div>\r\n            ");
        // Renders ConfigPrintItems through the widget builder into the edit panel.
        Response.Write(WidgetBuilder.RenderConfigurationPrintItems(ConfigPrintItems, 0, false));
        writer.Write("\r\n        </div>\r\n        <div style=\"margin-top: 10px;\">\r\n            <input type=\"checkbox\" name=\"defaultexpanded\" ");
        // The checkbox posts as defaultexpanded, which InitializeSettings reads back.
        if (Settings.DefaultExpanded)
            writer.Write("checked=\"checked\"");
        writer.Write(" id=\"defaultexpanded" + id + "\" style=\"vertical-align: middle\"/>\r\n");
        writer.Write("            <label for=\"defaultexpanded" + id + "\" style=\"vertical-align: middle\">Expanded by default</label>\r\n        </div>\r\n");
        writer.Write("        <div  style=\"margin-top: 5px;\">\r\n            <label for=\"height" + id + "\" style=\"margin-left: 4px;\">Height:</label>\r\n");
        // Posts as height, matching the named child InitializeSettings passes to
        // GetHeightFromPrintItem.
        writer.Write("            <input id=\"height" + id + "\" name=\"height\" value=\"" + HttpUtility.HtmlEncode(heightSetting) + "\" style=\"width: 50px;\" class=\"stylish\"/>&nbsp;(auto/px)\r\n");
        writer.Write("        </div>\r\n        <br/>\r\n        ");
        save.RenderControl(writer);
        writer.Write("\r\n    </div>\r\n\r\n");

        writer.Write("     <div style=\"margin-top: 5px; margin-left: 5px; overflow: auto; height: ");
        writer.Write(HttpUtility.HtmlEncode(Settings.Height == 0 ? "auto" : Settings.Height.ToString() + "px"));
        writer.Write(";\" id=\"azureContainer" + id + "\">\r\n            ");

        // Checked again before DisplayPrintItems is read, because that list is null when
        // Page_Prerender returned early on the license check.
        License license = (License)CacheController.GetFromCache(CacheItem.License);
        if (!license.HasAccessToFeatures())
        {
            Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + ((int)FeatureFlag.Azure).ToString());
        }
        else if (DisplayPrintItems.Count == 0)
        {
            // Reached only when nothing was added: no session error, no subscriptions, and a view
            // other than details, which always adds the scan date paragraph.
            writer.Write("\r\n                    There is nothing to show. \r\n            ");
        }
        else
        {
            // The data-expanded attribute and the label start from DefaultExpanded, matching the
            // containers' initial state, so the first click on the link goes the other way.
            writer.Write("\r\n                <a href=\"#\" id=\"toggleAll" + id + "\" style=\"float: right; margin-right: 10px;\" data-expanded=\"");
            writer.Write(Settings.DefaultExpanded ? "true" : "false");
            writer.Write("\">\r\n                    " + HttpUtility.HtmlEncode(Settings.DefaultExpanded ? "Hide all" : "Show all") + "\r\n                </a>\r\n                ");
            // Writes the tree built in Page_Prerender.
            Response.Write(WidgetBuilder.RenderDisplayPrintItems(DisplayPrintItems, 0));
        }
        writer.Write("\r\n     </div>\r\n");
    }
}
