/*
 * Page load runs the authorization and credential-setting checks first, then Init loads the page
 * settings and checks list access for the ECHO scanning page.
 */
using LS;
using LS.CustomControls;
using LS.Enums;
using System;
using System.Data.SqlClient;

using Newtonsoft.Json;
using LS.Core.FeatureToggles;

public partial class Scanning_Echo_RemoteServiceConfiguration : LS.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        HideAuthenticationLink = true;

        Proceed = true;
        CheckPageAuthorization(this, this.GetType().Name);
        // Checks the LsAgentRelayConfig credential setting against the value 1.
        CheckUserCredentialSetting(SettingName.LsAgentRelayConfig, 1);
        Init();
    }

    protected void Init()
    {
        LoadPageSetting();

        CheckPageListAccess(ModuleType.ScanningPage, "ECHO");
    }
}
