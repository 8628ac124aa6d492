/*
 * Builds the site's main navigation bar as one HTML list, written directly to the output writer
 * instead of being assembled from child controls. FrameworkInitialize first runs the control-tree
 * setup, which turns off view state, calls InitializeCulture and registers __Render__control1 as
 * the render delegate, and then adds file dependencies and request validation. When the page
 * renders, that delegate writes a stylesheet link and then, for each top-level item, a
 * NavBarLinkControl followed by a NavBarMenuBoxControl. Those menu objects are filled from
 * ViewModel tables and collections, the current user's roles and feature toggles. The Helpdesk,
 * Calendar, Deployment and Configuration items are written only when their setup flag or role
 * checks pass, and the Knowledge base item can be hidden with an inline style.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.CustomControls.NavBar;

#pragma warning disable CS0169
#pragma warning disable CS1591
#pragma warning disable CS0108

namespace ASP {
    /// <summary>
    /// Page class for "~/MainMaster/NavBar.aspx" that extends MainMaster_NavBar and implements
    /// IHttpHandler, so the runtime can invoke it directly through ProcessRequest. It uses
    /// ViewModel without declaring it, and every menu it writes reads from that object while
    /// rendering.
    /// </summary>
    public class mainmaster_navbar_aspx : global::MainMaster_NavBar, IHttpHandler {

        /// <summary>
        /// Static, so one value is shared by every instance in the application domain. It turns
        /// true once the wrapped dependency list has been stored, and later constructors then skip
        /// rebuilding that list.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the value returned by GetWrappedFileDependencies. It is typed as object because
        /// this class only passes it back to AddWrappedFileDependencies in FrameworkInitialize and
        /// never inspects it.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over this constructor. Each instance sets
        /// its own virtual path, but the dependency list is built only while the static flag is
        /// still false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public mainmaster_navbar_aspx() {
            // AppRelativeVirtualPath is an instance property, so it has to be assigned in every
            // constructor call. Only the dependency list is cached in static fields.
            this.AppRelativeVirtualPath = "~/MainMaster/NavBar.aspx";
            // The first construction takes this branch. After __initialized is set, every later
            // instance reuses the stored dependencies.
            if (!@__initialized) {
                // There are exactly two entries, the markup file and its code file. A change to
                // either file makes this page type out of date.
                string[] fileDependencies = new string[2];
                fileDependencies[0] = "~/MainMaster/NavBar.aspx";
                fileDependencies[1] = "~/MainMaster/NavBar.aspx.cs";
                // GetWrappedFileDependencies turns the virtual paths into the form that
                // AddWrappedFileDependencies accepts. The result is kept statically and handed to
                // each instance in FrameworkInitialize.
                @__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                // The flag is set only after __fileDependencies has been assigned. Code on the
                // same thread that sees true therefore always finds the field filled.
                @__initialized = true;
            }
        }

        /// <summary>
        /// Called once per instance from FrameworkInitialize, before any page lifecycle event runs.
        /// It adds no child controls, so everything this page outputs comes from the render
        /// delegate registered at its end.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.mainmaster_navbar_aspx @__ctrl) {
            // With view state disabled, nothing from this page goes into the hidden state field.
            // Each request builds the menu again from the current ViewModel data.
            @__ctrl.EnableViewState = false;
            // InitializeCulture runs here, before rendering, so any culture it sets is already in
            // place when menu text and numbers are produced.
            this.InitializeCulture();
            // SetRenderMethodDelegate replaces the default rendering of the Controls collection.
            // When the page renders, the framework calls __Render__control1 with the output writer
            // instead.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the whole nav bar in one fixed order: stylesheet link, Dashboard, Assets,
        /// Reports, Software, Scanning, optional Helpdesk, Knowledge base, optional Calendar,
        /// optional Deployment, optional Configuration with Risk insights, Community and a spacer
        /// item. Each menu object goes to HtmlTextWriter.Write(object), which writes its ToString()
        /// result, so the markup of links and menu boxes comes from those control classes. The
        /// literal strings between the calls open and close the li and ul tags, so moving or
        /// dropping a Write call breaks the tag nesting.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n");
            @__w.Write("<link rel=\"stylesheet\" type=\"text/css\" href=\"");
            // Every site-local URL in this method starts with PathPrefix(). Only the external
            // links further down are written without it.
            @__w.Write(global::LS.General.PathPrefix());
            // The stylesheet is requested from an .aspx URL whose query string carries the web
            // version and, for dark-mode users, the word "dark". If GetWebversion(false) returns
            // V, the href ends with "NavBar.css.aspx?Vdark" when DarkMode is true and with
            // "NavBar.css.aspx?V" otherwise. A change of version or theme therefore gives a
            // different URL, so a browser does not reuse the cached copy stored under the old one.
            @__w.Write("css/NavBar.css.aspx?");
            // HtmlEncode keeps the version string from closing the double-quoted href attribute
            // early.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            // Both branches of the ternary are fixed strings, so encoding leaves them as they are.
            // LS.User.Current() is read here and again in many role checks further down.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.User.@Current().DarkMode ? "dark" : ""));
            // Opens the list with id "mainlsmenu", inline margins and a 9999px width. The matching
            // closing tag is written at the very end of this method. Every top-level item is an li
            // of class "maindropdown" with its own data-cy value, which gives each item a fixed
            // selector.
            @__w.Write("\" />\r\n\r\n<ul class=\"navmenu\" style=\"margin-left: 14px; margin-top: 14px; width: 9999p" +
                    "x;\" id=\"mainlsmenu\">\r\n    <li class=\"maindropdown\" data-type=\"dashboard\" data-cy=\"dash" +
                    "board-button\">\r\n        ");
            // Each top-level link gets an icon, a label, a target URL and two flags. Every
            // top-level NavBarLinkControl built through this constructor passes false for both
            // flags, except the Community link, which passes true for the first one.
            @__w.Write( new LS.CustomControls.NavBar.NavBarLinkControl("dashboard-sm.png", "Dashboard", LS.General.PathPrefix() + "Default.aspx", false, false) );
            @__w.Write("\r\n        ");
            // Dashboard menu: one untitled frame holding one link per row of ViewModel.DsTabs,
            // kept in row order. ToList runs the query while the menu is built, so the rows are
            // read during this render.
            @__w.Write( new LS.CustomControls.NavBar.NavBarMenuBoxControl
            {
                MenuTitle = "Dashboard",
                Frames = new List<NavBarFrameControl>
                {
                    new NavBarFrameControl
                    {
                        // Icon choice, traced through the nested ternary: GlobalTabs true with
                        // TabID -2 gives widget_orange.png, GlobalTabs true with TabID 7 gives
                        // widget.png, and GlobalTabs false gives application-detail.png whatever
                        // the TabID. The link reads column "tabid" and the icon reads "TabID".
                        // DataTable column lookup by name falls back to a case-insensitive match,
                        // so both refer to the same column. Field<int> and Field<bool> throw when
                        // the cell is DBNull, so these columns must hold values.
                        Links = ViewModel.DsTabs.AsEnumerable().Select(x => new NavBarFrameLinkControl
                        {
                            Text = x.Field<string>("tabname"),
                            Image = x.Field<bool>("GlobalTabs") ? x.Field<int>("TabID") < 0 ? "widget_orange.png" : "widget.png" : "application-detail.png",
                            Link = LS.General.PathPrefix() + "Default.aspx?tabid=" + x.Field<int>("tabid")
                        }).ToList()
                    }
                }
            } );
            // Closes the Dashboard li and opens the Assets li.
            @__w.Write("\r\n    </li>\r\n    <li class=\"maindropdown\" data-type=\"assets\" data-cy=\"assets-butt" +
                    "on\">\r\n        ");
            // The top-level Assets link points to Assets.aspx. The menu box written next holds all
            // asset navigation.
            @__w.Write( new LS.CustomControls.NavBar.NavBarLinkControl("asset-sm.png", "Assets", LS.General.PathPrefix() + "Assets.aspx", false, false) );
            @__w.Write("\r\n        ");
            // Assets menu with a minimum list height of 440. Each frame that sets FlyoutId has an
            // entry under the same key in FlyoutLists, six pairs in all from domainsMenu to
            // assetStatesMenu, so renaming one side means renaming the other. FlyoutLists uses a
            // collection initializer, which calls Add, so a repeated key throws ArgumentException
            // while the menu is built. In the IP locations flyout, a null or empty iplocation is
            // shown as "Undefined" in both the link text and the report title. State links carry
            // the numeric State value as @state.
            @__w.Write( new LS.CustomControls.NavBar.NavBarMenuBoxControl
            {
                MenuTitle = "Assets",
                MinimumListHeight = 440,
                Frames = new List<NavBarFrameControl>
                {
                    new NavBarFrameControl
                    {
                        // The first frame requires the Assets permission and holds five fixed
                        // links. Only "Assets without a location" carries a count, which is read
                        // from ViewModel.Reportamounts[7]. The Scanning menu reads slots 0 to 6,
                        // so Reportamounts needs at least eight entries, and each slot stays tied
                        // to one report link. Reading past the end throws while the menu is built.
                        Text = "Assets",
                        Permission = LS.Enums.Permission.Assets,
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // Report titles in these query strings are escaped by hand, with
                                // %20 or + standing for spaces. Only values that come from data
                                // rows pass through HttpUtility.UrlEncode.
                                Text="New asset",
                                Link= LS.General.PathPrefix() + "editasset.aspx?new=1",
                                Image="addtab.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="New location",
                                Link= LS.General.PathPrefix() + "Map.aspx?new=1",
                                Image="addloc.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Assets without a location",
                                Link= LS.General.PathPrefix() + "Report/report.aspx?det=web50nolocation&title=Assets%20without%20a%20location",
                                Image="report.png",
                                AmountOfRowsInReport = ViewModel.Reportamounts[7]
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Import assets",
                                Link=  LS.General.PathPrefix() + "AssetsImport.aspx",
                                Image="runreport.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Editing mode",
                                Link= LS.General.PathPrefix() + "Assets.aspx?edit=1",
                                Image="edit.png"
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="Operational technology",
                        Permission = LS.Enums.Permission.Configuration,
                        SpecialRequirements = Miletra.FeatureToggles.FeatureTogglesProvider.IsCloudAwarenessEnabled,
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // OT link, traced by the sync toggle. With
                                // IsSyncOtDataToClassicEnabled false, Class is "cloudInfo" and
                                // Link is the Ot cloud URL for ViewModel.CloudSiteName when
                                // HasOtInstall is true, or "#" when it is false. With the toggle
                                // true, Class is "cloudInfo LocalInfo" and Link is a local report
                                // with @devicetype=296. Rel holds the Ot info type Id as text. The
                                // whole frame needs the Configuration permission and the
                                // cloud-awareness toggle. The Medical assets link needs its own
                                // toggle, is marked IsNew and uses @devicetype=248.
                                Text="OT assets",
                                Image="ot12.png",
                                Rel = LS.Models.Cloud.CloudInfoType.Ot.Id.ToString(),
                                Class = $"cloudInfo{(!Miletra.FeatureToggles.FeatureTogglesProvider.IsSyncOtDataToClassicEnabled ? string.Empty : " LocalInfo")}",
                                Link = !Miletra.FeatureToggles.FeatureTogglesProvider.IsSyncOtDataToClassicEnabled ? ViewModel.HasOtInstall ? LS.Models.Cloud.CloudInfoType.Ot.GetCloudUrl(ViewModel.CloudSiteName) : "#"  : LS.General.PathPrefix() + "Report/report.aspx?det=Web50getdevicebytype&title=All%20OT%20assets&@devicetype=" + 296
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Medical assets",
                                Image="medical16.png",
                                SpecialRequirements = Miletra.FeatureToggles.FeatureTogglesProvider.IsMedicalProtocolsEnabled,
                                IsNew = true,
                                Link = LS.General.PathPrefix() + "Report/report.aspx?det=Web50getdevicebytype&title=All%20Medical%20assets&@devicetype=" + 248
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        FlyoutId="domainsMenu",
                        CssClass="assetMenuItem",
                        Text="Domains & workgroups",
                        AmountOfRowsInReport = ViewModel.Dsdomains.Rows.Count
                    },
                    new NavBarFrameControl
                    {
                        FlyoutId="assetTypesMenu",
                        CssClass="assetMenuItem",
                        Text="Asset types",
                        AmountOfRowsInReport = ViewModel.Dsdevices.Rows.Count
                    },
                    new NavBarFrameControl
                    {
                        Text="LsAgent",
                        Permission = LS.Enums.Permission.Lsagents,
                        Links = new List<NavBarFrameLinkControl>
                        {
                             new NavBarFrameLinkControl
                            {
                                // The LsAgent frame requires the Lsagents permission and holds one
                                // link to the LsAgent asset list.
                                Text = "LsAgent assets",
                                Image="lsagent_asset16.png",
                                Link=LS.General.PathPrefix() + "Assets/Echo/EchoAssets.aspx"
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="Asset Radar",
                        Permission = LS.Enums.Permission.InRnd,
                        Links = new List<NavBarFrameLinkControl>
                        {
                             new NavBarFrameLinkControl
                            {
                                // The Asset Radar frame and the SCCM frame after it both require
                                // the InRnd permission. Each holds one fixed report link.
                                Text = "Asset Radar assets",
                                Image="magnifier.png",
                                Link= LS.General.PathPrefix() + "Report/report.aspx?det=web50repallassetsdetectedbyassetradar&title=Assets%3a+detected+by+Asset+Radar"
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="SCCM",
                        Permission = LS.Enums.Permission.InRnd,
                        Links = new List<NavBarFrameLinkControl>
                        {
                             new NavBarFrameLinkControl
                            {
                                // The frames after SCCM have no Links of their own and act only as
                                // flyout headers. Their counts are the Rows.Count of the same
                                // table that fills the matching flyout, so a header number equals
                                // the length of its list. Domain links show the domain after
                                // LS.General.MakeTextok but put the raw URL-encoded domain into
                                // the query. Asset type titles replace spaces with '+': "Windows
                                // CE" with AssetType 13 gives
                                // "title=All+Windows+CE+assets&@devicetype=13". The dynamic group
                                // links carry no per-row count.
                                Text = "SCCM assets",
                                Image="Sccm16.png",
                                Link= LS.General.PathPrefix() + "Report/report.aspx?det=web50SccmAssets&title=SCCM+assets"
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        FlyoutId="assetGroupsMenu",
                        CssClass = "assetMenuItem",
                        Text="Asset groups",
                        AmountOfRowsInReport = ViewModel.Dsassetgroups.Rows.Count
                    },
                    new NavBarFrameControl
                    {
                        FlyoutId="dynGroupsMenu",
                        CssClass = "assetMenuItem",
                        Text="Dynamic groups",
                        AmountOfRowsInReport = ViewModel.DsassetgroupsDynamic.Rows.Count
                    },
                    new NavBarFrameControl
                    {
                        FlyoutId="ipLocationsMenu",
                        CssClass = "assetMenuItem",
                        Text="IP locations",
                        AmountOfRowsInReport = ViewModel.Dsiplocation.Rows.Count
                    },
                    new NavBarFrameControl
                    {
                        FlyoutId="assetStatesMenu",
                        CssClass = "assetMenuItem",
                        Text="Asset states",
                        AmountOfRowsInReport = ViewModel.DsStates.Rows.Count
                    }
                },
                FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
                    {
                        { "domainsMenu", ViewModel.Dsdomains.AsEnumerable().Select(x => new NavBarFrameLinkControl
                            {
                                Text = LS.General.MakeTextok(x.Field<string>("domain")),
                                Image="scanning-ad-domain-16.png",
                                Link = LS.General.PathPrefix() + "Report/report.aspx?det=Web50getdomain&@domain=" + System.Web.HttpUtility.UrlEncode(x.Field<string>("domain")) + "&title=Computers+in+" + System.Web.HttpUtility.UrlEncode(x.Field<string>("domain")) ,
                                AmountOfRowsInReport = x.Field<int>("Total")
                    }).ToList() },
                        { "assetTypesMenu", ViewModel.Dsdevices.AsEnumerable().Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = x.Field<string>("AssetTypename"),
                                Image = x.Field<string>("Assettypeicon16"),
                                Link = LS.General.PathPrefix() + "Report/report.aspx?det=Web50getdevicebytype&title=All+"+x.Field<string>("AssetTypename").Replace(' ','+')+"+assets&@devicetype="+x.Field<int>("AssetType"),
                                AmountOfRowsInReport = x.Field<int>("Total")
                            }).ToList() },
                        { "assetGroupsMenu", ViewModel.Dsassetgroups.AsEnumerable().Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = x.Field<string>("assetgroup"),
                                Image = "tag_green.png",
                                Link = LS.General.PathPrefix() + "Report/report.aspx?det=web50getassetgroups&@assetgroupid=" + x.Field<int>("assetgroupid") + "&title=Assets+in+" +  System.Web.HttpUtility.UrlEncode(x.Field<string>("assetgroup")),
                                AmountOfRowsInReport = x.Field<int>("Total")
                            }).ToList() },
                        { "dynGroupsMenu", ViewModel.DsassetgroupsDynamic.AsEnumerable().Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = x.Field<string>("assetgroup"),
                                Image = "tag_green.png",
                                Link = LS.General.PathPrefix() + "Report/report.aspx?det=dynamicGroup&@assetgroupid=" + x.Field<int>("assetgroupid") + "&title=Assets+in+" +  System.Web.HttpUtility.UrlEncode(x.Field<string>("assetgroup"))
                            }).ToList() },
                        { "ipLocationsMenu", ViewModel.Dsiplocation.AsEnumerable().Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = string.IsNullOrEmpty(x.Field<string>("iplocation")) ?  "Undefined" : x.Field<string>("iplocation"),
                                Image = "scanning-ip-range-16.png",
                                Link = LS.General.PathPrefix() +  "Report/report.aspx?det=web50get1IPlocation&@iplocation=" + System.Web.HttpUtility.UrlEncode(x.Field<string>("iplocation")) + "&title=Assets+in+IP+location+" + (string.IsNullOrEmpty(x.Field<string>("iplocation")) ?  "Undefined" : System.Web.HttpUtility.UrlEncode(x.Field<string>("iplocation"))),
                                AmountOfRowsInReport = x.Field<int>("Total")
                            }).ToList() },
                        { "assetStatesMenu", ViewModel.DsStates.AsEnumerable().Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = x.Field<string>("Statename"),
                                Image = "tag_purple.png",
                                Link = LS.General.PathPrefix() + "Report/report.aspx?det=Web50getdevicebystate&title=All+"+ System.Web.HttpUtility.UrlEncode(x.Field<string>("Statename"))+"+assets&@state="+x.Field<int>("State"),
                                AmountOfRowsInReport = x.Field<int>("Total")
                            }).ToList() }
                    }
            } );
            // Closes the Assets li and opens the Reports li.
            @__w.Write("\r\n    </li>\r\n    <li class=\"maindropdown\" data-type=\"reports\" data-cy=\"repo" +
                    "rts-button\">\r\n        ");
            // The top-level Reports link opens the report list with det=all, the same target as
            // the first entry of the "All reports" flyout.
            @__w.Write( new LS.CustomControls.NavBar.NavBarLinkControl("reports-sm.png", "Reports", LS.General.PathPrefix() + "Report/report.aspx?det=all", false, false) );
            @__w.Write("\r\n        ");
            // Reports menu with a minimum list height of 500: one frame of fixed links and two
            // flyout headers with widths 240 and 500. The changes flyout has one link per
            // Dschanges row, with the display value as the page parameter. DefaultSelected is true
            // only when display equals "Software" ignoring case, so "SOFTWARE" gives true and
            // "Software updates" gives false. These links set KeepEmptyRowsLink.
            @__w.Write( new LS.CustomControls.NavBar.NavBarMenuBoxControl
                {
                    MenuTitle = "Reports",
                    MinimumListHeight = 500,
                    Frames = new List<NavBarFrameControl>
                    {
                        new NavBarFrameControl
                        {
                            // The frame has no Permission of its own. Instead, "Create new report"
                            // and "Database documentation" each require the Reports permission,
                            // while the download and history links carry none.
                            Text="Reports",
                            Links = new List<NavBarFrameLinkControl>
                            {
                                new NavBarFrameLinkControl
                                {
                                    // The report editor link has no query string and opens an
                                    // empty editor page. The external download link that follows
                                    // is the only one in this frame that opens in a new tab.
                                    Text="Create new report",
                                    Link= LS.General.PathPrefix() +  "Report/editreport.aspx",
                                    Image="report_add.png",
                                    Permission = LS.Enums.Permission.Reports
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="Download more reports",
                                    Link= "https://www.miletra.example/report/",
                                    Image="Download-icon.png",
                                    OpenInNewTab = true
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="Database documentation",
                                    Link=LS.General.PathPrefix() + "Report/DatabaseDocumentation.aspx",
                                    Image="database-info.png",
                                    Permission = LS.Enums.Permission.Reports
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="Configuration history",
                                    Link=LS.General.PathPrefix() + "Report/history.aspx",
                                    Image="history.png"
                                }
                            }
                        },
                        new NavBarFrameControl
                        {
                            Text="Changes by type",
                            AmountOfRowsInReport = ViewModel.Dschanges.Rows.Count,
                            FlyoutId="changesByTypeMenu",
                            FlyoutWidth = 240
                        },
                        new NavBarFrameControl
                        {
                            Text="All reports",
                            AmountOfRowsInReport = ViewModel.Dsreports.Rows.Count,
                            FlyoutId="allReportsMenu",
                            FlyoutWidth = 500
                        }
                    },
                    FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
                        {
                            { "changesByTypeMenu", ViewModel.Dschanges.AsEnumerable().Select(x =>
                                new NavBarFrameLinkControl
                                {
                                    Image = "report.png",
                                    Text = x.Field<string>("display"),
                                    Link = LS.General.PathPrefix() + "Report/report.aspx?det=changes&page=" + x.Field<string>("display") ,
                                    KeepEmptyRowsLink = true,
                                    DefaultSelected = string.Equals(x.Field<string>("display"), "Software", StringComparison.InvariantCultureIgnoreCase),
                                }).ToList() },
                            { "allReportsMenu", new List<NavBarFrameLinkControl>
                                            {
                                                new NavBarFrameLinkControl
                                                {
                                                    // The fixed "All reports" entry goes first, and
                                                    // Concat then appends one link per Dsreports row in
                                                    // row order. Total may be DBNull: Field<int?>
                                                    // returns null for it, and the code uses 0, so
                                                    // DBNull gives 0 and 12 gives 12. Reportquery and
                                                    // reporttitle are URL-encoded into det and title.
                                                    // The header count is Dsreports.Rows.Count, which
                                                    // leaves out the fixed entry: 30 rows show 30 in the
                                                    // header and 31 links in the flyout.
                                                    Text="All reports",
                                                    Image="repsm.gif",
                                                    Link=LS.General.PathPrefix() +  "Report/report.aspx?det=all"
                                                }
                                            }
                                            .Concat(ViewModel.Dsreports.AsEnumerable().Select(x =>
                                            new NavBarFrameLinkControl
                                            {
                                                Image="repsm.gif",
                                                Text = x.Field<string>("reporttitle"),
                                                AmountOfRowsInReport = x.Field<int?>("Total") != null ? x.Field<int>("Total") : 0,
                                                Link = LS.General.PathPrefix() + "Report/report.aspx?det=" + System.Web.HttpUtility.UrlEncode(x.Field<string>("Reportquery")) + "&title=" + System.Web.HttpUtility.UrlEncode(x.Field<string>("reporttitle")),
                                                KeepEmptyRowsLink = true,
                                            }).ToList()
                                        ).ToList() }
                        }
                } );
            // Closes the Reports li and opens the Software li. Unlike the first three items, this
            // li carries no data-type attribute.
            @__w.Write("\r\n    </li>\r\n\r\n    <li class=\"maindropdown\" data-cy=\"software-button\">\r\n   " +
                    "     ");
            // The top-level Software link opens the Windows software report directly.
            @__w.Write( new LS.CustomControls.NavBar.NavBarLinkControl("apps-sm.png", "Software", LS.General.PathPrefix() + "Software/report.aspx?det=web50windowssoftware&title=Windows%20Software", false, false) );
            @__w.Write("\r\n        ");
            // Software menu with one frame per platform or topic and permissions set on single
            // links. The last two frames are flyout headers for Microsoft 365 organizations and
            // Exchange servers. Their lists come from ViewModel collections rather than
            // DataTables.
            @__w.Write( new LS.CustomControls.NavBar.NavBarMenuBoxControl
            {
                MenuTitle = "Software",
                Frames = new List<NavBarFrameControl>
                {
                    new NavBarFrameControl
                    {
                        // The Windows frame is always listed. Its license editing, license
                        // compliance and Authorization links need SoftwareLicenseEdit,
                        // LicenseCompliance and Configuration respectively, so a user can see the
                        // frame with only its first link.
                        Text="Windows",
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // The same three-part pattern, a report link followed by
                                // permission-gated license pages, comes back in the operating
                                // system and SQL server frames further down.
                                Text="Windows software",
                                Link= LS.General.PathPrefix() +  "Software/report.aspx?det=web50windowssoftware&title=Windows%20software",
                                Image="software.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Edit purchased licenses",
                                Link= LS.General.PathPrefix() +  "Software/licenses/softwarelicenses.aspx",
                                Image="editlicense.png",
                                Permission = LS.Enums.Permission.SoftwareLicenseEdit
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="License compliance",
                                Link= LS.General.PathPrefix() +  "Software/licenses/licensecalc.aspx",
                                Image="license.png",
                                Permission = LS.Enums.Permission.LicenseCompliance
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Authorization",
                                Link= LS.General.PathPrefix() + "Software/Authorization",
                                Image="activexsoft.png",
                                Permission = LS.Enums.Permission.Configuration
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="Linux",
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // The Linux frame holds one report link and no permissions.
                                Text="Linux software",
                                Link= LS.General.PathPrefix() +  "Software/report.aspx?det=web50linuxsoftwaretotal&title=Linux%20Software",
                                Image="disc-blue-linux.png"
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="Apple Mac",
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // The Apple Mac frame holds one report link and no permissions.
                                Text="Apple Mac software",
                                Link= LS.General.PathPrefix() +  "Software/report.aspx?det=web50macsoftwaretotal&title=Apple%20Mac%20Software",
                                Image="disc-blue-mac.png"
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="License keys",
                        Permission = LS.Enums.Permission.RecordsManage,
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // The License keys frame needs RecordsManage. The settings link
                                // inside it also needs LicenseKeySettings, so both roles are
                                // needed to reach it.
                                Text="Scanned license keys",
                                Link= LS.General.PathPrefix() +  "Software/report.aspx?det=web50scannedlicensekeys&title=Scanned%20License%20Keys",
                                Image="key.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="License key settings",
                                Link= LS.General.PathPrefix() + "Software/ProductKeys",
                                Image="application_key.png",
                                Permission = LS.Enums.Permission.LicenseKeySettings
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="Anti-virus",
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // The scanned anti-virus report has no role check. The settings
                                // page needs the Configuration permission.
                                Text="Scanned anti-virus",
                                Link= LS.General.PathPrefix() +  "Software/report.aspx?det=web50scannedantivirus&title=Scanned%20Anti-virus",
                                Image="tick-shield.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Anti-virus settings",
                                Link= LS.General.PathPrefix() + "Software/Antivirus",
                                Image="shield.png",
                                Permission = LS.Enums.Permission.Configuration
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="Operating systems",
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // The operating systems frame uses the Windows frame's permission
                                // pairing, with OS-specific license pages.
                                Text="Scanned OS",
                                Link= LS.General.PathPrefix() +  "Software/report.aspx?det=web50scannedos&title=Scanned%20OS",
                                Image="Windows16.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Edit purchased licenses",
                                Link= LS.General.PathPrefix() +  "Software/licenses/windowslicenses.aspx",
                                Image="editlicense.png",
                                Permission = LS.Enums.Permission.SoftwareLicenseEdit
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="License compliance",
                                Link= LS.General.PathPrefix() +  "Software/licenses/licensecalcOS.aspx",
                                Image="license.png",
                                Permission = LS.Enums.Permission.LicenseCompliance
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="SQL servers",
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // The SQL frame follows the same pattern. The two frames after it
                                // set SpecialRequirements to Count > 0 and use Count for their
                                // number, so two organizations give a count of 2,
                                // SpecialRequirements true and two flyout links. The tenant id is
                                // turned into text and URL-encoded. The Exchange link appends
                                // AssetId directly.
                                Text="Scanned SQL servers",
                                Link= LS.General.PathPrefix() +  "Software/report.aspx?det=web50scannedqlservers&title=Scanned%20SQL%20Servers",
                                Image="sqlserver16.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Edit purchased licenses",
                                Link= LS.General.PathPrefix() +  "Software/licenses/sqllicenses.aspx",
                                Image="editlicense.png",
                                Permission = LS.Enums.Permission.SoftwareLicenseEdit
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="License compliance",
                                Link= LS.General.PathPrefix() +  "Software/licenses/licensecalcSQL.aspx",
                                Image="license.png",
                                Permission = LS.Enums.Permission.LicenseCompliance
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="Microsoft 365 organizations",
                        AmountOfRowsInReport = ViewModel.Office365Organizations.Count,
                        FlyoutId="o365OrganizationsMenu",
                        SpecialRequirements = ViewModel.Office365Organizations.Count > 0
                    }
                    ,
                    new NavBarFrameControl
                    {
                        Text="Exchange servers",
                        AmountOfRowsInReport = ViewModel.ExchangeServers.Count,
                        FlyoutId="exchangeServersMenu",
                        SpecialRequirements = ViewModel.ExchangeServers.Count > 0
                    }
                },
                FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
                    {
                        { "o365OrganizationsMenu", ViewModel.Office365Organizations.Select(organization =>
                            new NavBarFrameLinkControl
                            {
                                Text = organization.Displayname,
                                Image = "office365_16.png",
                                Link = LS.General.PathPrefix() + "Software/OrganizationOffice365.aspx?tenantid=" + System.Web.HttpUtility.UrlEncode(organization.TenantId.ToString())
                            }).ToList() },
                        { "exchangeServersMenu", ViewModel.ExchangeServers.Select(server =>
                            new NavBarFrameLinkControl
                            {
                                Text = server.Name,
                                Image = "exchange16.png",
                                Link = LS.General.PathPrefix() + "AssetExchange.aspx?assetid=" + server.AssetId + "&maindet=exchange&subdet=server"
                            }).ToList() }
                    }
            } );
            // Closes the Software li and opens the Scanning li, which also carries the id
            // "scanningMenuItem".
            @__w.Write("\r\n    </li>\r\n\r\n    <li class=\"maindropdown\" id=\"scanningMenuItem\" data-cy=\"sca" +
                    "nning-button\">\r\n        ");
            // The top-level target depends on the role. A user with InRnd goes to
            // "Scanning/ScanningMethods/", and any other user goes to the "Scanned in last 7 days"
            // report under Scanning/.
            @__w.Write( new LS.CustomControls.NavBar.NavBarLinkControl("scanning-sm.png", "Scanning", LS.General.PathPrefix() + "Scanning/" + (LS.User.Current().IsInRole(LS.Enums.Permission.InRnd) ? "ScanningMethods/" : "report.aspx?det=web50scannedinlast7days&title=Scanned+in+last+7+days"), false, false) );
            @__w.Write("\r\n        ");
            // Scanning menu. The number of ScanServers rows decides between direct links and
            // per-server flyouts. With exactly one row the direct forms qualify, with more than
            // one the flyout headers do, and with zero rows neither form's SpecialRequirements is
            // true.
            @__w.Write( new LS.CustomControls.NavBar.NavBarMenuBoxControl
            {
                MenuTitle = "Scanning",
                Frames = new List<NavBarFrameControl>
                {
                    new NavBarFrameControl
                    {
                        // The targets flyout header needs InRnd and more than one scan server. Its
                        // count is the number of servers.
                        Text="Scanning targets",
                        AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count,
                        FlyoutId="scanningTargetsMenu",
                        Permission = LS.Enums.Permission.InRnd,
                        SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1
                    },
                    new NavBarFrameControl
                    {
                        Text="Scanning options",
                        Permission = LS.Enums.Permission.InRndPlus,
                        SpecialRequirements = LS.User.Current().IsInRole(LS.Enums.Permission.InRnd) && ViewModel.ScanServers.Rows.Count == 1 || LS.User.Current().IsInRole(LS.Enums.Permission.InRndPlus),
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // The enclosing "Scanning options" frame needs InRndPlus, and its
                                // SpecialRequirements parses as (InRnd and exactly one server) or
                                // InRndPlus, because && binds tighter than ||. A user with InRnd
                                // only and three servers gives false, a user with InRndPlus gives
                                // true, and a user with InRnd and one server gives true. This link
                                // repeats the InRnd and one-server checks for itself. The
                                // credentials link has no conditions.
                                Text="Scanning targets",
                                Link=LS.General.PathPrefix() + "Scanning/ScanningMethods/",
                                Image="magnifier.png",
                                Permission = LS.Enums.Permission.InRnd,
                                SpecialRequirements = ViewModel.ScanServers.Rows.Count == 1
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Scanning credentials",
                                Link=LS.General.PathPrefix() + "Scanning/Credentials/",
                                Image="key.png",
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="Data selection",
                        Permission = LS.Enums.Permission.DataSelection,
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // The Data selection frame needs DataSelection. Its three links
                                // carry no conditions of their own.
                                Text="File & registry scanning",
                                Link=LS.General.PathPrefix() + "Scanning/CustomScanning",
                                Image="magnifier_zoom_in.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Scanned item interval",
                                Link=LS.General.PathPrefix() + "Scanning/Itemwaittime",
                                Image="lastseen.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Performance scanning",
                                Link=LS.General.PathPrefix() + "Scanning/PerformanceScanning",
                                Image="performance.png"
                            }
                        }
                    },
                     new NavBarFrameControl
                    {
                        Text="Custom OID scanning",
                        Permission = LS.Enums.Permission.DataSelection,
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // Custom OID scanning uses the same DataSelection permission and
                                // holds three fixed links.
                                Text="OID scanning targets",
                                Link=LS.General.PathPrefix() + "Scanning/CustomOidScanning",
                                Image="node-design.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="MIB importer",
                                Link=LS.General.PathPrefix() + "Scanning/CustomOidScanning/MibBrowser.aspx",
                                Image="node.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="MIB library",
                                Link=LS.General.PathPrefix() + "Scanning/CustomOidScanning/OidExplorer.aspx",
                                Image="nodes.png"
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="Asset Radar compatibility & settings",
                        AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count,
                        FlyoutId="assetRadarMenu",
                        Permission = LS.Enums.Permission.InRnd,
                        SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1
                    },
                    new NavBarFrameControl
                    {
                        Text="Asset Radar logs",
                        AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count,
                        FlyoutId="assetRadarLogsMenu",
                        Permission = LS.Enums.Permission.InRnd,
                        SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1
                    },
                    new NavBarFrameControl
                    {
                        Text="Asset Radar",
                        Permission = LS.Enums.Permission.InRnd,
                        SpecialRequirements = ViewModel.ScanServers.Rows.Count == 1,
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // Single-server Asset Radar frame, shown when there is exactly one
                                // scan server. Its log link is built from the first row's
                                // Servername, URL-encoded into both title and @server: "SRV01"
                                // gives "title=Asset+Radar+Log+For+Server+SRV01+&@server=SRV01".
                                // The two frames before it are the flyout versions for more than
                                // one server.
                                Text="Compatibility & settings",
                                 Link= LS.General.PathPrefix() + "Scanning/AssetRadar/",
                                Image="magnifier.png"
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Asset Radar logs",
                                Link= LS.General.PathPrefix() + "Scanning/report.aspx?det=web50AssetRadarLogForServer&title=Asset+Radar+Log+For+Server+" + System.Web.HttpUtility.UrlEncode(ViewModel.ScanServers.Rows[0]["Servername"].ToString()) + "+&@server=" + System.Web.HttpUtility.UrlEncode(ViewModel.ScanServers.Rows[0]["Servername"].ToString()) ,
                                Image="report.png"
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="LsAgent",
                        Permission = LS.Enums.Permission.Lsagents,
                        Links = new List<NavBarFrameLinkControl>
                        {
                             new NavBarFrameLinkControl
                             {
                                 // The LsAgent scanning frame needs the Lsagents permission, as
                                 // the asset-side LsAgent frame does.
                                 Text="LsAgent scanning",
                                 Link=LS.General.PathPrefix() + "Scanning/Echo/",
                                 Image="lsagent16.png"
                             },
                             new NavBarFrameLinkControl
                             {
                                 Text="Relay configuration",
                                 Link=LS.General.PathPrefix() + "Scanning/Echo/RelayConfiguration.aspx",
                                 Image="lsagent_gear16.png"
                             }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="Scanning status",
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // The queue link needs InRnd. The two "Scanned in" links take
                                // their counts from Reportamounts slots 0 and 1.
                                Text="Scanning queue",
                                Link=LS.General.PathPrefix() + "Scanning/ScanningQueue/",
                                Image="queue.png",
                                Permission = LS.Enums.Permission.InRnd
                            },
                             new NavBarFrameLinkControl
                            {
                                Text="Scanned in last 7 days",
                                Link=LS.General.PathPrefix() + "Scanning/report.aspx?det=web50scannedinlast7days&title=Scanned+in+last+7+days",
                                Image="report.png",
                                AmountOfRowsInReport = ViewModel.Reportamounts[0]
                            },
                             new NavBarFrameLinkControl
                            {
                                Text="Scanned in last 24 hours",
                                Link=LS.General.PathPrefix() + "Scanning/report.aspx?det=web50scannedinlast24hours&title=Scanned+in+last+24+hours",
                                Image="report.png",
                                AmountOfRowsInReport = ViewModel.Reportamounts[1]
                            }
                        }
                    },
                    new NavBarFrameControl
                    {
                        Text="Scanning issues",
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl
                            {
                                // The five issue links read Reportamounts slots 2 to 6, one slot
                                // per link in listing order. Changing that order without changing
                                // the indexes would show counts against the wrong reports.
                                Text="Never scanned OS",
                                Link=LS.General.PathPrefix() + "Scanning/report.aspx?det=web50neverscannedOS&title=Never+scanned+OS",
                                Image="bugsmall.png",
                                AmountOfRowsInReport = ViewModel.Reportamounts[2]
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="DNS errors",
                                Link=LS.General.PathPrefix() + "Scanning/report.aspx?det=web50dnserrors&title=DNS+errors",
                                Image="bugsmall.png",
                                AmountOfRowsInReport = ViewModel.Reportamounts[3]
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Access denied issues",
                                Link=LS.General.PathPrefix() + "Scanning/report.aspx?det=web50accessdeniederrors&title=Access+denied+issues",
                                Image="bugsmall.png",
                                AmountOfRowsInReport = ViewModel.Reportamounts[4]
                            },
                            new NavBarFrameLinkControl
                            {
                                Text="Offline or firewall issues",
                                Link=LS.General.PathPrefix() + "Scanning/report.aspx?det=web50offlineorfirewalled&title=Offline+or+firewall+issues",
                                Image="bugsmall.png",
                                AmountOfRowsInReport = ViewModel.Reportamounts[5]
                            },
                             new NavBarFrameLinkControl
                            {
                                Text="Other scanning issues",
                                Link=LS.General.PathPrefix() + "Scanning/report.aspx?det=web50otherscanningerrors&title=Other+scanning+issues",
                                Image="bugsmall.png",
                                AmountOfRowsInReport = ViewModel.Reportamounts[6]
                            }


                        }
                    }
                },
                FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
                    {
                        { "scanningTargetsMenu", ViewModel.ScanServers.AsEnumerable().Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = x.Field<string>("Servername"),
                                Image = "magnifier.png",
                                Link = LS.General.PathPrefix() + "Scanning/ScanningMethods/Default.aspx?server=" + System.Web.HttpUtility.UrlEncode(x.Field<string>("Servername"))
                            }).ToList() },
                        { "assetRadarMenu", new List<NavBarFrameLinkControl> {
                            new NavBarFrameLinkControl
                                {
                                    // The targets flyout has one link per server. The Asset Radar
                                    // settings flyout and the logs flyout each start with an "All
                                    // scanservers" link that Concat places before the server
                                    // links. With three servers the header shows 3 while the
                                    // flyout holds 4 links.
                                    Text = "All scanservers",
                                    Image = "magnifier.png",
                                    Link = LS.General.PathPrefix() + "Scanning/AssetRadar/Default.aspx"
                                }}.Concat(ViewModel.ScanServers.AsEnumerable().Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = x.Field<string>("Servername"),
                                Image = "magnifier.png",
                                Link = LS.General.PathPrefix() + "Scanning/AssetRadar/Default.aspx?server=" + System.Web.HttpUtility.UrlEncode(x.Field<string>("Servername"))
                            })).ToList() },
                        { "assetRadarLogsMenu", new List<NavBarFrameLinkControl> {
                            new NavBarFrameLinkControl
                                {
                                    // The all-servers log entry uses a separate report and sends a
                                    // fixed @server value instead of a server name.
                                    Text = "All scanservers",
                                    Image = "report.png",
                                    Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50AssetRadarLogForAllServers&title=Asset+Radar+Log+For+All+Servers+&@server=All+Scanservers"
                                }
                        }.Concat(ViewModel.ScanServers.AsEnumerable().Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = x.Field<string>("Servername"),
                                Image = "report.png",
                                Link = LS.General.PathPrefix() + "Scanning/report.aspx?det=web50AssetRadarLogForServer&title=Asset+Radar+Log+For+Server+" + System.Web.HttpUtility.UrlEncode(x.Field<string>("Servername")) + "+&@server=" + System.Web.HttpUtility.UrlEncode(x.Field<string>("Servername"))
                            })).ToList() },
                    }
            } );
            // Closes the Scanning li. What follows depends on setup and role checks.
            @__w.Write("\r\n    </li>\r\n\r\n        ");
 // The Helpdesk item is written only when the disablehelpdesk cell in the first row of
 // Application["hdsetup"] is false. Application state is shared by all requests. The table must
 // have at least one row, and the cell must be a boolean, or the index or cast throws.
 if (!(bool)((DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"]) { 
            // The ticket ids are copied into a fixed-size array in the order the key collection
            // enumerates them. The array then sets the menu height, the header count and the
            // flyout entries, so all three agree.
            object[] lastTicketIds = new object[ViewModel.LastTickets.Keys.Count];
            ViewModel.LastTickets.Keys.CopyTo(lastTicketIds, 0);
            Dictionary<int, DataRow> tabs;
            // The user's tab dictionary is read while holding TabsLock, which orders the read
            // against any code that takes the same lock. The View Tickets frame gets one link per
            // tab: a title of "0" is replaced by the value LS.Tr.Do returns for "New tab", and a
            // filterid of "5" gives book-open-bookmark.png, while "" or "0" gives bookmark.png. A
            // fixed "New Tab" link is appended last.
            lock (LS.User.Current().TabsLock) {
                tabs = LS.User.Current().Tabs;
            }
            // Opens the Helpdesk li, still inside the helpdesk-enabled branch.
            @__w.Write("\r\n            <li class=\"maindropdown\" data-cy=\"helpdesk-button\">\r\n          " +
                    "      ");
            // Unlike the earlier top-level labels, this one passes through LS.Tr.Do before it is
            // written.
            @__w.Write( new LS.CustomControls.NavBar.NavBarLinkControl("help-sm.png", LS.Tr.Do("Helpdesk"), LS.General.PathPrefix() + "helpdesk/", false, false) );
            @__w.Write("\r\n                ");
            // The minimum height is 270 when at least one recently viewed ticket exists and -1
            // otherwise. Each flyout entry reads the ticket's stored string array: element 1
            // becomes the text after "#id: " and element 0 is appended to the icon folder. Id 42
            // with {"open.png","Printer"} gives "#42: Printer" and "../helpdesk/icons/open.png".
            @__w.Write( new LS.CustomControls.NavBar.NavBarMenuBoxControl
                {
                    MenuTitle = "Helpdesk",
                    MinimumListHeight= lastTicketIds.Length > 0 ? 270 : -1,
                    Frames = new List<NavBarFrameControl>
                    {
                        new NavBarFrameControl
                        {
                            // For any language other than es, the string from LS.Tr.Do is
                            // lower-cased with ToLowerInvariant and then passed to UCaseFirst. For
                            // es it is used exactly as returned. The same rule applies to every
                            // helpdesk and calendar label below. SearchId and SearchLabelId supply
                            // the element ids for the search frame.
                            Text = LS.User.Current().Lang != LS.Enums.Language.es ? LS.Tr.Do("Helpdesk Search").ToLowerInvariant().UCaseFirst() : LS.Tr.Do("Helpdesk Search"),
                            SearchId = "ticketsearchinmenu",
                            SearchLabelId = "ticketsearcherrinmenu"
                        },
                        new NavBarFrameControl
                        {
                            Text = LS.Tr.Do("Helpdesk"),
                            Links = new List<NavBarFrameLinkControl>
                            {
                                new NavBarFrameLinkControl
                                {
                                    // The new-ticket link takes its tid from
                                    // SessionObjects["newticket"], cast to int. The session entry
                                    // must hold a boxed int, because a missing or differently
                                    // typed value makes the cast throw. The "Go To Ticket" entry
                                    // gets the ID "gototicket" and has no Link.
                                    Text= LS.User.Current().Lang != LS.Enums.Language.es ?  LS.Tr.Do("New Ticket").ToLowerInvariant().UCaseFirst() : LS.Tr.Do("New Ticket"),
                                    Link= LS.General.PathPrefix() + "helpdesk/NewTicket.aspx?tid=" + (int)LS.User.Current().SessionObjects["newticket"],
                                    Image="startnew16.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    ID="gototicket",
                                    Text= LS.User.Current().Lang != LS.Enums.Language.es ? LS.Tr.Do("Go To Ticket").ToLowerInvariant().UCaseFirst() : LS.Tr.Do("Go To Ticket"),
                                    Image="layout--arrow.png"
                                }
                            }
                        },
                        new NavBarFrameControl
                        {
                            Text = LS.User.Current().Lang != LS.Enums.Language.es ? LS.Tr.Do("Last Viewed Tickets").ToLowerInvariant().UCaseFirst() : LS.Tr.Do("Last Viewed Tickets"),
                            FlyoutId = "lastViewedTickets",
                            AmountOfRowsInReport = lastTicketIds.Length,
                            SpecialRequirements = ViewModel.LastTickets.Count > 0
                        },
                        new NavBarFrameControl
                        {
                            Text = LS.User.Current().Lang != LS.Enums.Language.es ? LS.Tr.Do("View Tickets").ToLowerInvariant().UCaseFirst() : LS.Tr.Do("View Tickets"),
                            Links = tabs.Select(x => 
                                new NavBarFrameLinkControl {
                                        Text = x.Value["title"].ToString() == "0" ? LS.Tr.Do("New tab") : x.Value["title"].ToString(),
                                        Link = LS.General.PathPrefix() + "helpdesk/Tickets.aspx?fid=" + x.Key,
                                        Image = x.Value["filterid"].ToString() != "" && int.Parse(x.Value["filterid"].ToString()) > 0 ? "book-open-bookmark.png" : "bookmark.png"}).ToList().Concat(new List<NavBarFrameLinkControl>
                                        {
                                            new NavBarFrameLinkControl
                                            {
                                                Text = LS.User.Current().Lang != LS.Enums.Language.es ? LS.Tr.Do("New Tab").ToLowerInvariant().UCaseFirst() : LS.Tr.Do("New Tab"),
                                                Link= LS.General.PathPrefix() +  "helpdesk/Tickets.aspx?newtab=1",
                                                Image="plus.png"
                                            }
                                        }).ToList()
                        }
                    },
                    FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
                    {
                        { "lastViewedTickets", lastTicketIds.Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = "#" + x + ": " + ((string[])ViewModel.LastTickets[x])[1],
                                Link = LS.General.PathPrefix() + "helpdesk/ticket.aspx?tid=" + x,
                                Image = "../helpdesk/icons/" + ((string[])ViewModel.LastTickets[x])[0]
                            }).ToList() }
                    }
                } );
            // Closes the Helpdesk li and ends the helpdesk-enabled branch.
            @__w.Write("\r\n            </li>\r\n        ");
 } 
            // The Knowledge base li is always written. Only its visibility changes.
            @__w.Write("\r\n            <li class=\"maindropdown\" id=\"kbmenuli\" data-cy=\"knowledgebase-butt" +
                    "on\" ");
 // The inline style hides the item only when the knowledge base is disabled and the user also
 // lacks Configuration. With the knowledge base disabled but Configuration present, the item stays
 // visible.
 if (!ViewModel.IsKbEnabled && !LS.User.Current().IsInRole(LS.Enums.Permission.Configuration)) { 
            @__w.Write("style=\"display: none;\"");
 } 
            // Closes the li start tag whether or not the style attribute was written.
            @__w.Write(">\r\n            ");
             // Server.Execute runs the knowledge base actions page with action=kbmenuli, and that
             // page's output becomes the content of this li.
             Server.Execute(LS.General.PathPrefix() + "Knowledgebase/KnowledgebasePageActions.aspx?action=kbmenuli");
            @__w.Write("\r\n            </li>\r\n    ");
 // The Calendar item requires the user to be an agent and to hold the AgendaCalendar role. If
 // either check fails, the whole li is skipped.
 if (LS.User.Current().IsAgent() && LS.User.Current().IsInRole(LS.Enums.Permission.AgendaCalendar)) { 
            @__w.Write("\r\n        <li class=\"maindropdown\" data-cy=\"calendar-button\">\r\n            ");
            // Calendar top link, with its label passed through LS.Tr.Do.
            @__w.Write(new LS.CustomControls.NavBar.NavBarLinkControl("calendar-sm.png", LS.Tr.Do("Calendar"), LS.General.PathPrefix() + "Calendar/Default.aspx", false, false ) );
            @__w.Write("\r\n            ");
            // Calendar menu with automatic width and one untitled frame. Its links differ only in
            // the view query value, and only "New event" also needs AgendaAdd.
            @__w.Write(new LS.CustomControls.NavBar.NavBarMenuBoxControl
                {
                    MenuTitle = "Calendar",
                    HasAutoWidth = true,
                    Frames = new List<NavBarFrameControl>
                    {
                        new NavBarFrameControl
                        {
                            Links = new List<NavBarFrameLinkControl>
                            {
                                new NavBarFrameLinkControl
                                {
                                    // The labels use the same language-dependent casing as the
                                    // Helpdesk menu.
                                    Text = LS.User.Current().Lang != LS.Enums.Language.es ? LS.Tr.Do("Today").ToLowerInvariant().UCaseFirst() : LS.Tr.Do("Today"),
                                    Link = LS.General.PathPrefix() + "Calendar/Default.aspx?view=agendaDay",
                                    Image="calendar_view_day.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text = LS.User.Current().Lang != LS.Enums.Language.es ? LS.Tr.Do("This week").ToLowerInvariant().UCaseFirst() : LS.Tr.Do("This week"),
                                    Link = LS.General.PathPrefix() + "Calendar/Default.aspx?view=agendaWeek",
                                    Image="calendar_view_month.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text = LS.User.Current().Lang != LS.Enums.Language.es ? LS.Tr.Do("This month").ToLowerInvariant().UCaseFirst() : LS.Tr.Do("This month"),
                                    Link = LS.General.PathPrefix() + "Calendar/Default.aspx?view=month",
                                    Image = "calendar_view_month.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text = LS.User.Current().Lang != LS.Enums.Language.es ? LS.Tr.Do("Agenda").ToLowerInvariant().UCaseFirst() : LS.Tr.Do("Agenda"),
                                    Link = LS.General.PathPrefix() + "Calendar/Default.aspx?view=list",
                                    Image = "cal.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text = LS.User.Current().Lang != LS.Enums.Language.es ? LS.Tr.Do("New event").ToLowerInvariant().UCaseFirst() : LS.Tr.Do("New event"),
                                    Link = LS.General.PathPrefix() + "Calendar/Default.aspx?new=1",
                                    Image = "cal_add.png",
                                    Permission = LS.Enums.Permission.AgendaAdd
                                }

                            }
                        }
                    }
                } );
            // Closes the Calendar li and its branch.
            @__w.Write("\r\n        </li>\r\n    ");
 } 
 // The Deployment item is written only for users holding DeployPackages.
 if (LS.User.Current().IsInRole(LS.Enums.Permission.DeployPackages)) { 
            @__w.Write("\r\n        <li class=\"maindropdown\" data-cy=\"deployment-button\">\r\n            ");
            // The top-level link points to the deployment package list, the same target as the
            // first entry in the menu.
            @__w.Write(new LS.CustomControls.NavBar.NavBarLinkControl("deployment-sm.png", "Deployment", LS.General.PathPrefix() + "deployment/", false, false ) );
            @__w.Write("\r\n            ");
            // The minimum height is 270 when there is more than one scan server and -1 otherwise,
            // the same rule the Configuration menu uses.
            @__w.Write( new LS.CustomControls.NavBar.NavBarMenuBoxControl
                {
                    MenuTitle = "Deployment",
                    MinimumListHeight = ViewModel.ScanServers.Rows.Count > 1? 270 : -1,
                    Frames = new List<NavBarFrameControl>
                    {
                        new NavBarFrameControl
                        {
                            Links = new List<NavBarFrameLinkControl>
                            {
                                new NavBarFrameLinkControl {
                                    // The direct "Deployment logs" link is for exactly one server
                                    // and is built from the first row's ServerName. The title is
                                    // URL-encoded, so "SRV01" becomes "Deployment+logs%3a+SRV01".
                                    // With more than one server, the flyout frame lists one log
                                    // link per server instead.
                                    Text = "Deployment packages",
                                    Link = LS.General.PathPrefix() + "deployment/",
                                    Image = "package.png"
                                },
                                new NavBarFrameLinkControl {
                                    Text = "Scheduled deployments",
                                    Link = LS.General.PathPrefix() + "deployment/deploymentSchedules.aspx",
                                    Image = "clock_yellow.png"
                                },
                                new NavBarFrameLinkControl {
                                    Text = "Security options",
                                    Link = LS.General.PathPrefix() + "deployment/packageshares.aspx",
                                    Image = "lock.png"
                                },
                                new NavBarFrameLinkControl {
                                    Text = "Deployment logs",
                                    Link = LS.General.PathPrefix() +  "Report/report.aspx?det=web50deploymentLogs&title=" +System.Web.HttpUtility.UrlEncode("Deployment logs: " + ViewModel.ScanServers.Rows[0]["ServerName"]) + "&@Servername=" + System.Web.HttpUtility.UrlEncode(ViewModel.ScanServers.Rows[0]["ServerName"].ToString()),
                                    Image = "serverlog.png",
                                    SpecialRequirements = ViewModel.ScanServers.Rows.Count == 1
                                }
                            }
                        },
                         new NavBarFrameControl
                        {
                            Text = "Deployment logs",
                        AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count,
                        SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1,
                        FlyoutId = "deploymentLogsMenu"
                        }
                    },
                    FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
                    {
                        { "deploymentLogsMenu", ViewModel.ScanServers.AsEnumerable().Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = x.Field<string>("Servername"),
                                Image = "serverlog.png",
                                Link = LS.General.PathPrefix() + "Report/report.aspx?det=web50deploymentLogs&title=" + System.Web.HttpUtility.UrlEncode("Deployment logs: " + x.Field<string>("Servername")) + "&@Servername=" + System.Web.HttpUtility.UrlEncode(x.Field<string>("Servername"))
                            }).ToList() }
                    }
                } );
            // Closes the Deployment li and its branch.
            @__w.Write("\r\n        </li>\r\n    ");
 } 
 // Both the Configuration item and the Risk insights item inside this branch are written only for
 // users with the Configuration permission.
 if (LS.User.Current().IsInRole(LS.Enums.Permission.Configuration)) { 
            @__w.Write("\r\n        <li class=\"maindropdown\" id=\"configMenuItem\" data-cy=\"conf" +
                    "iguration-button\">\r\n            ");
            // Top-level link for the Configuration item.
            @__w.Write(new LS.CustomControls.NavBar.NavBarLinkControl("configuration-sm.png", "Configuration", LS.General.PathPrefix() + "Configuration/" + ( !LS.User.Current().IsInRole(LS.Enums.Permission.Configuration) ? "MainPage/" : ""), false, false ));
            @__w.Write("\r\n            ");
            // Configuration menu. Server options, Server log and E-mail alerts each appear as a
            // direct link when there is exactly one scan server and as a flyout header when there
            // are more. The three flyouts hold one link per server with Servername URL-encoded
            // into the server parameter.
            @__w.Write( new LS.CustomControls.NavBar.NavBarMenuBoxControl
                {
                    MenuTitle = "Configuration",
                    MinimumListHeight = ViewModel.ScanServers.Rows.Count > 1 ? 270 : -1,
                    Frames = new List<NavBarFrameControl>
                    {
                        new NavBarFrameControl
                        {
                            // Installation settings. The license link sets a CypressAttribute, and
                            // the cloud platform entry takes its label from a constant. The update
                            // link sends the lowest service version as s and the web version as
                            // ws, and opens in a new tab. Auto-update is offered only when
                            // ShowAutoUpdate() returns true.
                            Text = "Installation settings",
                            Links = new List<NavBarFrameLinkControl>
                            {
                                new NavBarFrameLinkControl
                                {
                                    // This is the only link in the menu that sets
                                    // CypressAttribute, which matches the data-cy selectors on the
                                    // top-level items.
                                    Text = "Your Miletra license",
                                    Link = LS.General.PathPrefix() + "Configuration/",
                                    Image = "license_key.png",
                                    CypressAttribute = "configuration-yourmiletralicense"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text = LS.Utility.Constants.CloudPlatformMenuItem,
                                    Link = LS.General.PathPrefix() + "Configuration/LinkWithCloudSite",
                                    Image = "Cloud-Scanning-Icon-48x48.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text = "Get latest software",
                                    Link = "https://www.miletra.example/update.aspx?s=" + LS.General.GetLowestServiceVersion() + "&ws=" + LS.General.GetWebversion(false),
                                    Image = "update.png",
                                    OpenInNewTab = true
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text = "Auto-update",
                                    Link = LS.General.PathPrefix() + "Configuration/AutoUpdate/Default.aspx",
                                    Image = "refresh.png",
                                    SpecialRequirements = LS.General.ShowAutoUpdate()
                                }
                            }
                        },
                        new NavBarFrameControl
                        {
                            Text = "Security settings",
                            Links = new List<NavBarFrameLinkControl>
                            {
                                new NavBarFrameLinkControl
                                {
                                    // Security settings. The SSO and MFA links point to their
                                    // cloud URL when CloudSiteName is non-empty and to "#"
                                    // otherwise. Both are marked IsCloud, use the dark-invert
                                    // image class and need the cloud-awareness toggle.
                                    Text = "User access & roles",
                                    Link = LS.General.PathPrefix() + "Configuration/HelpdeskUsers/",
                                    Image = "user2.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text = "Website settings",
                                    Link = LS.General.PathPrefix() + "Configuration/WebUsers/",
                                    Image = "page_white_world.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text = "Privacy settings",
                                    Link = LS.General.PathPrefix() + "Configuration/PrivacyOptions/",
                                    Image = "shield.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text = "SSO settings",
                                    Image = "lock_login.png",
                                    ImageClass = "dark-invert",
                                    IsCloud = true,
                                    Rel = LS.Models.Cloud.CloudInfoType.Sso.Id.ToString(),
                                    Class = "cloudInfo",
                                    Link = !string.IsNullOrEmpty(ViewModel.CloudSiteName) ? LS.Models.Cloud.CloudInfoType.Sso.GetCloudUrl(ViewModel.CloudSiteName) : "#",
                                    SpecialRequirements = Miletra.FeatureToggles.FeatureTogglesProvider.IsCloudAwarenessEnabled
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text = "MFA settings",
                                    Image = "lock_login.png",
                                    ImageClass = "dark-invert",
                                    IsCloud = true,
                                    Rel = LS.Models.Cloud.CloudInfoType.Mfa.Id.ToString(),
                                    Class = "cloudInfo",
                                    Link = !string.IsNullOrEmpty(ViewModel.CloudSiteName) ? LS.Models.Cloud.CloudInfoType.Mfa.GetCloudUrl(ViewModel.CloudSiteName) : "#",
                                    SpecialRequirements = Miletra.FeatureToggles.FeatureTogglesProvider.IsCloudAwarenessEnabled
                                }
                            }
                        },
                        new NavBarFrameControl {
                            Text = "Integrations & API",
                            SpecialRequirements = Miletra.FeatureToggles.FeatureTogglesProvider.IsCloudAwarenessEnabled,
                            Links = new List<NavBarFrameLinkControl>
                            {
                                new NavBarFrameLinkControl {
                                    // The frame needs the cloud-awareness toggle. The Integrations
                                    // link always takes its URL from GetIntegrationUrl, and its
                                    // Class gains " LocalInfo" only when CloudSiteName is empty.
                                    // Public API points to its cloud URL or "#" and is marked
                                    // IsCloud.
                                    Text = "Integrations",
                                    Image = "cloudcomp16_orange.png",
                                    Rel = LS.Models.Cloud.CloudInfoType.Integrations.Id.ToString(),
                                    Class = $"cloudInfo{(string.IsNullOrEmpty(ViewModel.CloudSiteName) ? " LocalInfo" : string.Empty)}",
                                    Link = LS.General.GetIntegrationUrl(ViewModel.CloudSiteName)
                                },
                                new NavBarFrameLinkControl {
                                    Text = "Public API",
                                    Image = "cloudcomp16_orange.png",
                                    IsCloud = true,
                                    Rel = LS.Models.Cloud.CloudInfoType.PublicApi.Id.ToString(),
                                    Class = "cloudInfo",
                                    Link = !string.IsNullOrEmpty(ViewModel.CloudSiteName) ? LS.Models.Cloud.CloudInfoType.PublicApi.GetCloudUrl(ViewModel.CloudSiteName) : "#"
                                }
                            }
                        },
                        new NavBarFrameControl
                        {
                            Text = "Scanning setup",
                            Links = new List<NavBarFrameLinkControl>
                            {
                                new NavBarFrameLinkControl
                                {
                                    // Scanning setup. General needs the productivity-displays
                                    // toggle, the server links need exactly one scan server,
                                    // Database tables needs the Database permission, and Discovery
                                    // Hub Links needs the OT sync toggle.
                                    Text="General",
                                    Link=LS.General.PathPrefix() + "Configuration/ScanningSetupGeneral/",
                                    Image="setup.png",
                                    SpecialRequirements = Miletra.FeatureToggles.FeatureTogglesProvider.IsProductivityDisplaysEnabled
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="Server options",
                                    Link=LS.General.PathPrefix() + "Configuration/ServerOptions/",
                                    Image="server.png",
                                    SpecialRequirements = ViewModel.ScanServers.Rows.Count  == 1
                                },
                                new NavBarFrameLinkControl
                                {
                                     Text="Server log",
                                    Link=LS.General.PathPrefix() + "Configuration/ServerLog/",
                                    Image="serverlog.png",
                                    SpecialRequirements = ViewModel.ScanServers.Rows.Count == 1
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="Database tables",
                                    Link=LS.General.PathPrefix() + "Configuration/DatabaseOptions/",
                                    Image="database.png",
                                    Permission = LS.Enums.Permission.Database
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="Discovery Hub Links",
                                    Link=LS.General.PathPrefix() + "Configuration/HubLinkOverview/",
                                    Image="link16.png",
                                    SpecialRequirements = Miletra.FeatureToggles.FeatureTogglesProvider.IsSyncOtDataToClassicEnabled
                                }
                            }
                        },
                        new NavBarFrameControl
                        {
                            Text = "Server options",
                            AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count,
                            SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1,
                            FlyoutId = "serverOptionsMenu"
                        },
                        new NavBarFrameControl
                        {
                            Text = "Server logs",
                            AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count,
                            SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1,
                            FlyoutId = "serverLogsMenu"
                        },
                        new NavBarFrameControl
                        {
                            Text = "Asset management",
                            Links = new List<NavBarFrameLinkControl>
                            {
                                new NavBarFrameLinkControl
                                {
                                    // Asset management holds six links with no extra conditions,
                                    // all under the lower-case "configuration/" path.
                                    Text="Asset groups",
                                    Link=LS.General.PathPrefix() + "configuration/AssetGroups/",
                                    Image="tag_green.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="Asset pages",
                                    Link=LS.General.PathPrefix() + "configuration/AssetPages/",
                                    Image="page_white_wrench.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="User pages",
                                    Link=LS.General.PathPrefix() + "configuration/UserPages/",
                                    Image="user.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="Asset mapping",
                                    Link=LS.General.PathPrefix() + "configuration/AssetMapping/",
                                    Image="mapping.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="Relational mapping",
                                    Link=LS.General.PathPrefix() + "configuration/RelationalMapping/",
                                    Image="relationalmapping.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="Widgets",
                                    Link=LS.General.PathPrefix() + "configuration/Widgets/",
                                    Image="widget.png"
                                }
                            }
                        },
                        new NavBarFrameControl
                        {
                            Text = "Reports & alerts",
                            Links = new List<NavBarFrameLinkControl>
                            {
                                new NavBarFrameLinkControl
                                {
                                    // In Reports & alerts, only E-mail alerts depends on there
                                    // being exactly one scan server. The frame after this one
                                    // carries the multi-server flyout.
                                    Text="Report options",
                                    Link=LS.General.PathPrefix() + "configuration/Reports/",
                                    Image="alertreport.png"
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="E-mail alerts",
                                    Link=LS.General.PathPrefix() + "configuration/Emailalerts/",
                                    Image="email_error.png",
                                    SpecialRequirements = ViewModel.ScanServers.Rows.Count == 1
                                },
                                new NavBarFrameLinkControl
                                {
                                    Text="In-app notifications",
                                    Link=LS.General.PathPrefix() + "configuration/Notifications/",
                                    Image="bell_bright.png"
                                }
                            }
                        },
                        new NavBarFrameControl
                        {
                            Text="E-mail alerts",
                            AmountOfRowsInReport = ViewModel.ScanServers.Rows.Count,
                            SpecialRequirements = ViewModel.ScanServers.Rows.Count > 1,
                            FlyoutId="emailAlertsMenu"
                        },
                        new NavBarFrameControl
                        {
                            Text = "Helpdesk settings",
                            Links = new List<NavBarFrameLinkControl> {
                                new NavBarFrameLinkControl
                                {
                                    // Helpdesk settings holds eight links with no conditions of
                                    // their own beyond the Configuration branch that surrounds
                                    // them.
                                    Text="News page",
                                    Link=LS.General.PathPrefix() + "Configuration/MainPage/",
                                    Image="bank--pencil.png"
                                },
                                new NavBarFrameLinkControl {
                                    Text = "General settings",
                                    Link = LS.General.PathPrefix() + "Configuration/HelpdeskSetup/",
                                    Image = "setup.png"
                                },
                                new NavBarFrameLinkControl {
                                    Text = "E-mail settings",
                                    Link = LS.General.PathPrefix() + "Configuration/HelpdeskEmail/",
                                    Image = "email_edit.png"
                                },
                                new NavBarFrameLinkControl {
                                    Text = "Ticket content",
                                    Link = LS.General.PathPrefix() + "Configuration/TicketContent/",
                                    Image = "layout.png"
                                },
                                new NavBarFrameLinkControl {
                                    Text = "Look & feel",
                                    Link = LS.General.PathPrefix() + "Configuration/HelpdeskLook/",
                                    Image = "palette.png"
                                },
                                new NavBarFrameLinkControl {
                                    Text = "Ticket API",
                                    Link = LS.General.PathPrefix() + "Configuration/Api/HelpdeskApi.aspx",
                                    Image = "multigear.png"
                                },
                                new NavBarFrameLinkControl {
                                    Text = "Import tickets",
                                    Link = LS.General.PathPrefix() + "Configuration/TicketTransfer/TicketTransfer.aspx",
                                    Image = "link-comp.png"
                                },
                                new NavBarFrameLinkControl {
                                    Text = "Translations",
                                    Link = LS.General.PathPrefix() + "Configuration/Translations/Translations.aspx",
                                    Image = "translate.png"
                                }

                            }
                        },
                        new NavBarFrameControl
                        {
                            Text = "Debugging",
                            Links = new List<NavBarFrameLinkControl> {
                                new NavBarFrameLinkControl
                                {
                                    // The Debugging frame is the last frame. The three per-server
                                    // flyout lists for this menu follow it.
                                    Text="Website cache",
                                    Link=LS.General.PathPrefix() + "Configuration/Cache/Default.aspx",
                                    Image="database_link.png"
                                }

                            }
                        }
                    },
                    FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
                    {
                        { "serverOptionsMenu", ViewModel.ScanServers.AsEnumerable().Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = x.Field<string>("Servername"),
                                Image = "server.png",
                                Link = LS.General.PathPrefix() + "Configuration/ServerOptions/Default.aspx?server=" + System.Web.HttpUtility.UrlEncode(x.Field<string>("Servername"))
                            }).ToList() },
                        { "serverLogsMenu", ViewModel.ScanServers.AsEnumerable().Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = x.Field<string>("Servername"),
                                Image = "serverlog.png",
                                Link = LS.General.PathPrefix() + "Configuration/ServerLog/Default.aspx?server=" + System.Web.HttpUtility.UrlEncode(x.Field<string>("Servername"))
                            }).ToList() },
                        { "emailAlertsMenu", ViewModel.ScanServers.AsEnumerable().Select(x =>
                            new NavBarFrameLinkControl
                            {
                                Text = x.Field<string>("Servername"),
                                Image = "email_error.png",
                                Link = LS.General.PathPrefix() + "Configuration/Emailalerts/Default.aspx?server=" + System.Web.HttpUtility.UrlEncode(x.Field<string>("Servername"))
                            }).ToList() }
                    }
                } );
            // Closes the Configuration li and opens the Risk insights li, which is still inside
            // the Configuration branch.
            @__w.Write("\r\n        </li>\r\n\r\n        <li class=\"maindropdown\" data-cy=\"security_insights-button" +
                    "\">\r\n            ");
            // Link: the SecurityInsights cloud URL when CloudSiteName is set, otherwise
            // "Default.aspx?tabID=-10" when ShowRiskInsightsPage is true, otherwise "#". Class
            // gains " LocalInfo" when no cloud site name exists. SpecialRequirements: with the
            // dashboard toggle on, only the Risk role counts. With it off, cloud awareness and
            // Configuration are both needed. For example, toggle on plus Risk gives true even with
            // cloud awareness off.
            @__w.Write( new LS.CustomControls.NavBar.NavBarLinkControl
            {
                Text = "Risk insights",
                Image = "security-sm.png",
                IsNew = Miletra.FeatureToggles.FeatureTogglesProvider.IsRiskInsightsDashboardEnabled,
                Rel = LS.Models.Cloud.CloudInfoType.SecurityInsights.Id.ToString(),
                Class = $"cloudInfo{(!string.IsNullOrEmpty(ViewModel.CloudSiteName) ? string.Empty : " LocalInfo")}",
                Link = !string.IsNullOrEmpty(ViewModel.CloudSiteName) ? LS.Models.Cloud.CloudInfoType.SecurityInsights.GetCloudUrl(ViewModel.CloudSiteName) : (ViewModel.ShowRiskInsightsPage ? LS.General.PathPrefix() + "Default.aspx?tabID=" + -10 : "#"),
                SpecialRequirements = (!Miletra.FeatureToggles.FeatureTogglesProvider.IsRiskInsightsDashboardEnabled && Miletra.FeatureToggles.FeatureTogglesProvider.IsCloudAwarenessEnabled && LS.User.Current().IsInRole(LS.Enums.Permission.Configuration)) || (Miletra.FeatureToggles.FeatureTogglesProvider.IsRiskInsightsDashboardEnabled && LS.User.Current().IsInRole(LS.Enums.Permission.Risk))
            } );
            // Closes the Risk insights li and ends the Configuration branch.
            @__w.Write("\r\n        </li>\r\n    ");
 } 
            // The Community item has no conditions and is written for every user.
            @__w.Write("\r\n\r\n    <li class=\"maindropdown\" data-cy=\"community-button\">\r\n        ");
            // An external URL without PathPrefix. This is the one top-level link constructed with
            // true as its first flag.
            @__w.Write( new LS.CustomControls.NavBar.NavBarLinkControl("community-sm.png", "Community", "https://community.miletra.example", true, false) );
            @__w.Write("\r\n        ");
            // Community menu with automatic width and one untitled frame.
            @__w.Write( new LS.CustomControls.NavBar.NavBarMenuBoxControl
            {
                MenuTitle = "Community",
                HasAutoWidth = true,
                Frames = new List<NavBarFrameControl>
                {
                    new NavBarFrameControl
                    {
                        Links = new List<NavBarFrameLinkControl>
                        {
                            new NavBarFrameLinkControl {
                                // All five Community links are external, carry no permission and
                                // set OpenInNewTab.
                                Text="Custom actions",
                                Link="https://community.miletra.example/t5/forums/filteredbylabelpage/board-id/Miletra_General_Forum/label-name/custom%20actions",
                                Image="community2.png",
                                OpenInNewTab = true
                            },
                            new NavBarFrameLinkControl {
                                Text="Forum",
                                Link="https://community.miletra.example",
                                Image="community2.png",
                                OpenInNewTab = true
                            },
                            new NavBarFrameLinkControl {
                                Text="Installer packages",
                                Link="https://community.miletra.example/t5/forums/filteredbylabelpage/board-id/DeploymentPackages/label-name/share(d)%20packages",
                                Image="community2.png",
                                OpenInNewTab = true
                            },
                            new NavBarFrameLinkControl {
                                Text = "Knowledge base",
                                Link = "https://community.miletra.example/t5/knowledge-base/ct-p/KB_Main/",
                                Image = "community2.png",
                                OpenInNewTab = true
                            },
                            new NavBarFrameLinkControl {
                                Text="Report library",
                                Link="https://www.miletra.example/report/",
                                Image="community2.png",
                                OpenInNewTab = true
                            }
                        }
                    }
                }
            } );
            // Writes an 80px spacer li and then closes the list opened at the start of this
            // method.
            @__w.Write("\r\n    </li>\r\n    <li>\r\n        <div style=\"width: 80px;\">&nbsp;</div>\r\n    </l" +
                    "i>\r\n</ul>\r\n");
        }
        
        /// <summary>
        /// The page framework calls FrameworkInitialize before the Init event.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, so the page is set up before the render delegate is
            // attached.
            base.FrameworkInitialize();
            // Attaches the render delegate that produces all of this page's markup.
            this.@__BuildControlTree(this);
            // Adds the dependency list the constructor stored in the static field.
            this.AddWrappedFileDependencies(@__fileDependencies);
            // ValidateInput turns on request validation, so the request collections are checked
            // for dangerous input when they are read.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// The framework uses this value to match saved view state to the page type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // A fixed constant, so every server and every restart reports the same value.
            return -1502398170;
        }

        /// <summary>
        /// The IHttpHandler entry point.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Page.ProcessRequest runs the full page lifecycle, including FrameworkInitialize and
            // rendering.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore CS1591
