/*
 * Loads the warnings and features view model, then sets its total count from three of its lists.
 * Page_Load writes none of the obsolete public fields; only the view model carries data.
 */
using System;
using System.Web.SessionState;
using LS;
using LS.Models.ViewModels;
using System.Collections.Generic;
using LS.Models;

public partial class MainMaster_WarningsFeaturesInfo : NoViewStatePage, IRequiresSessionState
{
    public WarningsFeaturesInfoViewModel ViewModel;
    
    [Obsolete("Use ViewModel instead")]
    public License Licence;

    [Obsolete("Use ViewModel instead")]
    public bool Above95Percent;

    [Obsolete("Use ViewModel instead")]
    public int PercentageInUse;

    /// <summary>
    /// The new modifier hides an inherited ShowNewFeatures member of the base page.
    /// </summary>
    [Obsolete("Use ViewModel instead")]
    public new bool ShowNewFeatures;

    [Obsolete("Use ViewModel instead")]
    public List<NewFeature> NewFeatures = new List<NewFeature>();

    [Obsolete("Use ViewModel instead")]
    public List<string[]> GatedFeatures;

    [Obsolete("Use ViewModel instead")]
    public string FeatureWarningQuerystring;

    [Obsolete("Use ViewModel instead")]
    public bool NewFeaturesShown;

    [Obsolete("Use ViewModel instead")]
    public bool deprecatedOffice365v1ScanningTargetsConfigured;

    [Obsolete("Use ViewModel instead")]
    public bool deprecatedIntunev1ScanningTargetsConfigured;

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = WS.WarningsFeaturesInfo.Load(sender, e);

        // Must run after Load, because the count reads lists from the loaded model; a null list
        // would throw.
        CalculateTotalCount();
    }

    void CalculateTotalCount()
    {
        // For example, 2 new features, 1 gated feature and 3 local installation notifications give
        // a TotalCount of 6.
        ViewModel.TotalCount = ViewModel.NewFeatures.Count + ViewModel.GatedFeatures.Count;
        ViewModel.TotalCount += ViewModel.LocalInstallationNotifications.Count;
    }
}
