/*
 * Page_Load fills the public ViewModel field through a ref call to PrerequisitesActions.Load,
 * ahead of rendering.
 */
using System;
using System.Web.UI;
using LS.Models.ViewModels;

public partial class Prerequisites_PrerequisitesCheck : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public PrerequisitesCheckViewModel ViewModel;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.PrerequisitesActions.Load(ref ViewModel);
    }
}
