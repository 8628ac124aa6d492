/*
 * Fills the found-update list and config for the page to render, both through one loader call by
 * reference.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Models.AutoUpdate;
using LS.WS.AutoUpdate;

public class configuration_AutoUpdate_AutoUpdatesFound : NoViewStatePage
{
    public List<AutoUpdateVersion> Updates = new List<AutoUpdateVersion>();
    public AutoUpdateConfig AutoUpdateConfig;

    protected void Page_Load(object sender, EventArgs e)
    {
        AutoUpdatesFoundPage.Load(ref Updates, ref AutoUpdateConfig);
    }
}
