/*
 * Holds the data sets for a page showing installed software and resolves which Windows software
 * filter the page applies. SoftwareFilter is computed once per page instance: with the feature
 * toggle off it is always DesktopApps; otherwise the "filter" querystring is parsed as an integer,
 * falling back to All. softwareFilterParam turns that value into a query fragment for the view
 * request.
 */
using LS;
using LS.Models;
using LS.Models.SQL_Server;
using LS.Web;
using System;
using System.Collections.Generic;
using System.Data;
using Miletra.FeatureToggles;

public partial class softcomp : System.Web.UI.Page
{

    #region Fields 

    protected DataTable DsSoftware;
    protected List<InstalledUpdate> InstalledUpdates;
    protected List<SqlServer> SqlServers;
    /// <summary>
    /// Cached result of SoftwareFilter; stays null until the property is first read.
    /// </summary>
    private LS.Enums.WindowsSoftwareFilterType? softwareFilter;

    /// <summary>
    /// The software filter value from the querystring
    /// </summary>
    private String softwareFilterQs
    {
        get
        {
            return Page.Request.QueryString["filter"];
        }
    }

    /// <summary>
    /// The software filter param to apply to the nosqlview
    /// </summary>
    private string softwareFilterParam
    {
        get
        {
            switch (SoftwareFilter)
            {
                case LS.Enums.WindowsSoftwareFilterType.All:
                    return String.Empty;

                case LS.Enums.WindowsSoftwareFilterType.DesktopApps:
                    return "&@filter=desktop";

                case LS.Enums.WindowsSoftwareFilterType.StoreApps:
                    return "&@filter=store";

                default:
                    return String.Empty;
            }
        }
    }

    public LS.Enums.WindowsSoftwareFilterType SoftwareFilter
    {
        get
        {
            if (softwareFilter == null)
            {
                Int32 filter = 0;

                WindowsDesktopsSoftwareFilterToggle filterToggle = new WindowsDesktopsSoftwareFilterToggle();
                if (!filterToggle.Enabled())
                {
                    // With the toggle off, the querystring value is never consulted.
                    softwareFilter = LS.Enums.WindowsSoftwareFilterType.DesktopApps;
                }
                else
                {
                    if (Int32.TryParse(softwareFilterQs, out filter) == false)
                    {
                        softwareFilter = LS.Enums.WindowsSoftwareFilterType.All;
                    }
                    else
                    {
                        // A number such as "5" is cast straight to the enum; a value matching no
                        // listed case yields an empty fragment in softwareFilterParam.
                        softwareFilter = (LS.Enums.WindowsSoftwareFilterType)filter;
                    }
                }
            }

            return softwareFilter.Value;
        }
    }

    #endregion Fields 

}
