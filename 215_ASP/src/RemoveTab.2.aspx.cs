/*
 * Page setup before the controls are built: UTF-8 output, no view state or event validation,
 * culture applied, request input validated.
 */
using System.Web.UI;

public partial class RemoveTab
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        this.ResponseEncoding = "utf-8";
        this.EnableViewState = false;
        this.EnableEventValidation = false;
        InitializeCulture();
        Request.ValidateInput();
    }
}
