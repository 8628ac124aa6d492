/*
 * Guards the built-in admin credentials step so it is served only during first run, then fills
 * ServerName through a by-reference call.
 */
using System;
using LS;
using LS.Controllers;
using LS.Models.ViewModels;
using LS.DAL;
using LS.Utility;
using LS.Models;

public partial class Firstrun_AdminCredentials : NoViewStatePage
    {
        private static readonly ConfigController ConfigController = new ConfigController(new ConfigRepository());

        public string ServerName;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!ConfigController.IsFirstRun())
            {
                Response.Redirect(General.PathPrefix() + "login.aspx");
            }
            // ServerName is passed by reference so this call can set it.
            LS.WS.FirstRun.GetFirstRunBuiltInCredentialNecessaryData(ref ServerName);
        }
    }
