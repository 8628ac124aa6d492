/*
 * Checks the ChangeSettings permission, then loads all languages keyed by id and the default
 * language's id into public fields for the page to read.
 */
using System;
using System.Collections.Generic;
using System.Web.Profile;
using LS;
using LS.Controllers;
using LS.CustomControls;
using LS.Enums;
using LS.Models;
using Newtonsoft.Json;

public class configuration_Translations_Default : NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    public Dictionary<int, LanguageModel> Languages;
    /// <summary>
    /// Starts at 1 but is replaced on each load by the id the controller reports as the default
    /// language.
    /// </summary>
    public int DefaultLanguageId = 1;

    protected DefaultProfile Profile => Context.Profile as DefaultProfile;
    protected ASP.global_asax ApplicationInstance => Context.ApplicationInstance as ASP.global_asax;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ChangeSettings);

        Languages = TranslationController.GetAllLanguages();
        DefaultLanguageId = TranslationController.GetDefaultLanguage().Id;
    }
}
