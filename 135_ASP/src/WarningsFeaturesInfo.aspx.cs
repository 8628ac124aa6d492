/*
 * Loads the warnings and features view model, then sets its total count from its new features,
 * gated features and local installation notifications.
 */
using System;
using LS.WS;
using System.Collections.Generic;
using LS.Models.ViewModels;
using LS.Models;


public partial class MainMaster_WarningsFeaturesInfo : LS.NoViewStatePage
{
    public WarningsFeaturesInfoViewModel ViewModel;
    
    /// <summary>
    /// These fields are marked obsolete in favour of ViewModel, and the load handler never sets
    /// them.
    /// </summary>
    [Obsolete("Use ViewModel instead")]
    public List<NewFeature> NewFeatures = new List<NewFeature>();
    [Obsolete("Use ViewModel instead")]
    public LS.License Licence;
    [Obsolete("Use ViewModel instead")]
    public bool Above95Percent;
    [Obsolete("Use ViewModel instead")]
    public int PercentageInUse;
    [Obsolete("Use ViewModel instead")]
    public bool ShowNewFeatures;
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
        ViewModel = WarningsFeaturesInfo.Load(sender, e);
        
        // Must follow Load, because it reads lists from the loaded view model.
        CalculateTotalCount();
    }

    private void CalculateTotalCount()
    {
        // For example, 2 new features, 1 gated feature and 3 notifications give a total of 6.
        ViewModel.TotalCount = ViewModel.NewFeatures.Count + ViewModel.GatedFeatures.Count;
        ViewModel.TotalCount += ViewModel.LocalInstallationNotifications.Count;
    }
}
