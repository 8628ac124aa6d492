/*
 * Renders a dialog page for the cloud information entry held in Info, writing nothing at all when
 * Info is null. The page's render delegate writes a style block and a jQuery script, then renders
 * the single form, whose own delegate writes an optional image, an optional video iframe with a
 * fallback image, and the text. Construction records the file dependencies once in static fields,
 * and FrameworkInitialize then builds the control tree, attaches those dependencies and turns on
 * request validation. The script swaps the dialog's OK and Cancel buttons for links chosen by
 * Info.Id, and it posts a click record before following a link.
 */
using System;
using System.Web.UI;using System.Web;using System.Web.UI.HtmlControls;using LS;using LS.Data.CloudInfo;

namespace ASP {
/// <summary>
/// Info and cloudInfoFrm are not declared here, so they come from MainMaster_CloudInfo;
/// IHttpHandler lets the page serve requests through ProcessRequest.
/// </summary>
public class mainmaster_cloudinfo_aspx : global::MainMaster_CloudInfo, System.Web.IHttpHandler {
	[System.Diagnostics.DebuggerNonUserCode()]
	protected override void FrameworkInitialize()
	{
		base.FrameworkInitialize();
		__BuildControlTree(this);
		base.AddWrappedFileDependencies(__fileDependencies);
		// Enables validation of the request collections, so later reads of form, query string or
		// cookie values are checked.
		this.Request.ValidateInput();
	}
	
	/// <summary>
	/// Static, so the flag and the dependency list are shared by every instance of the page.
	/// </summary>
	private static bool __initialized;
	
	private static object __fileDependencies;

    [System.Diagnostics.DebuggerNonUserCode()]
    public mainmaster_cloudinfo_aspx()
    {
        base.AppRelativeVirtualPath = "~/MainMaster/CloudInfo.aspx";
        // Only the first instance constructed builds the wrapped dependency list, and later
        // instances reuse the stored value.
        if ((__initialized == false))
        {
            System.String[] dependencies = new System.String[2];
            dependencies[0] = "~/MainMaster/CloudInfo.aspx";
            dependencies[1] = "~/MainMaster/CloudInfo.aspx.cs";
            __fileDependencies = this.GetWrappedFileDependencies(dependencies);
            __initialized = true;
        }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.HtmlControls.HtmlForm __BuildControlcloudInfoFrm()
    {
        System.Web.UI.HtmlControls.HtmlForm @__ctrl;
        // When a web object activator is registered, it supplies the form; otherwise the form is
        // created directly.
        if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
            @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        }
        this.cloudInfoFrm = @__ctrl;
        @__ctrl.ID = "cloudInfoFrm";
        ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 685px;");
        // The form's content comes from __RendercloudInfoFrm rather than from child controls.
        @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RendercloudInfoFrm));
        return @__ctrl;
    }
    
    private void __RendercloudInfoFrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        __w.Write("\r\n        ");

            // The image is written only for a non-empty Info.Image; the name is HTML-encoded and
            // placed under the images folder of the path prefix.
            if(!string.IsNullOrEmpty(Info.Image))
            {
            
        __w.Write("\r\n            <img alt=\"\" src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/");
        __w.Write(System.Web.HttpUtility.HtmlEncode(Info.Image));
        __w.Write("\" width=\"672\" height=\"378\"/>\r\n        ");

            }
            
            // For a video, a hidden fallback image and the iframe are written; the iframe's onload
            // calls cloudInfoLoaded from the page script, and the one-second timer shows the
            // fallback if that call has not happened.
            if(!string.IsNullOrEmpty(Info.VideoUrl))
            {
            
        __w.Write("\r\n            <img id=\"cloudInfoReplacementImg\" src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/CloudIntroduction.png\" width=\"672\" height=\"378\" alt=\"\" style=\"display: none;\"/>\r\n            <iframe id=\"cloudInfoVideo\" src=\"");
        __w.Write(Info.VideoUrl);
        // The autoplay and muted parameters are joined with an ampersand, so VideoUrl is expected
        // to already carry a query string.
        __w.Write("&autoplay=1&muted=1\" width=\"672\" height=\"378\" frameborder=\"0\" allow=\"autoplay; fullscreen\" onload=\"cloudInfoLoaded()\"></iframe>\r\n        ");

            }
            
        __w.Write("\r\n        <p>");
        __w.Write(Info.Text);
        __w.Write("</p>\r\n    ");

    }

    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(mainmaster_cloudinfo_aspx __ctrl)
    {
        __ctrl.EnableViewState = false;
        this.InitializeCulture();
        System.Web.UI.HtmlControls.HtmlForm cloudInfoFrm;
        cloudInfoFrm = this.__BuildControlcloudInfoFrm();
        ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(cloudInfoFrm);
        // The page renders through __Render__control1 with itself as parameterContainer, so
        // Controls[0] there is the form added just above.
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
    }
    
    private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

            // A null Info produces no output, not even the form.
            if (Info != null) {
            
        __w.Write("\r\n    <style type=\"text/css\">\r\n        .ui-dialog-buttonset {\r\n            float: left !important;\r\n        }\r\n        .cloudLinkFromDialog, #downloadOtInstaller {\r\n            padding: 7px 16px;\r\n            background: #393E46;\r\n            border-radius: 6px;\r\n            text-decoration: none !important;\r\n            color: #ffffff !important;\r\n            margin: 10px;\r\n        }\r\n        .cloudLinkFromDialog:hover, #downloadOtInstaller:hover {\r\n            background: #222831;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function() {\r\n            $('#dialogOK').remove();\r\n            $('#dialogCancel').remove();\r\n            ");

                // The OTOffer entry gets an installer download link and a Learn More link; any
                // other entry gets Link with Cloud, a Learn More link that opens a new window, and
                // a notice span.
                if(Info.Id == (int)CloudInfo.InfoId.OTOffer)
                {
                    
        __w.Write("\r\n                $('.ui-dialog-buttonset').append('<div style=\"display: flex; flex-direction: row;\"><a href=\"https://content.miletra.com/ot-installer/\" id=\"downloadOtInstaller\">Download OT Installer</a><a href=\"https://www.miletra.com/cloud/?utm_source=banner_on_prem&utm_medium=internal&utm_campaign=mktg_link_to_cloud&utm_term=");
        __w.Write(Info.GetUtmTerm(Info.Id));
        __w.Write("\" class=\"cloudLinkFromDialog\">Learn More</a></div>');\r\n            ");
                }
                else
                {
                    
        __w.Write(" \r\n                $('.ui-dialog-buttonset').append('<div style=\"display: flex; flex-direction: row;\"><a href=\"");
        __w.Write(LS.General.PathPrefix());
        // The onclick quotes are escaped with backslashes because this markup sits inside a
        // single-quoted JavaScript string passed to append.
        __w.Write("Configuration/LinkWithCloudSite/Default.aspx?link=1\" class=\"cloudLinkFromDialog\">Link with Cloud</a><a href=\"#\" onclick =\\'window.open(\"https://www.miletra.com/cloud/?utm_source=banner_on_prem&utm_medium=internal&utm_campaign=mktg_link_to_cloud&utm_term=");
        __w.Write(Info.GetUtmTerm(Info.Id));
        __w.Write("\"); return false;\\' class= \"cloudLinkFromDialog\">Learn More</a><span style=\"margin: 16px;\">This new feature is only available in ");
        __w.Write(HttpUtility.HtmlEncode("Miletra Cloud"));
        __w.Write(".</span></div>');\r\n            ");
                }
                
        __w.Write("\r\n            $('.ui-dialog-title').text('");
        // The title is HTML-encoded before it is placed inside the single-quoted text() argument.
        __w.Write(HttpUtility.HtmlEncode(Info.Title));
        __w.Write("');\r\n            ");

                // The fallback timer is written only when a video iframe exists to check.
                if (!string.IsNullOrEmpty(Info.VideoUrl)) {
                
        __w.Write("\r\n                setTimeout(function () {\r\n                    if ($('#cloudInfoVideo').attr('data-loaded') !== '1') {\r\n                        $('#cloudInfoReplacementImg').show();\r\n                        $('#cloudInfoVideo').hide();\r\n                    }\r\n                }, 1000);\r\n            ");

                }
                
        // Each handler is removed before it is bound on document, so loading the dialog again does
        // not stack duplicate click handlers.
        __w.Write("\r\n        });\r\n        function cloudInfoLoaded() {\r\n            $('#cloudInfoVideo').attr('data-loaded', '1').show();\r\n            $('#cloudInfoReplacementImg').hide();\r\n        }\r\n\r\n        $(document).off('click', '#downloadOtInstaller');\r\n        $(document).on('click', '#downloadOtInstaller', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            $.post('");
        __w.Write(LS.General.PathPrefix());
        __w.Write("GlobalActions.aspx?action=addwebsiteclick&section=");
        // The title is URL-encoded because it becomes the section query parameter of the click
        // record.
        __w.Write(HttpUtility.UrlEncode(Info.Title));
        __w.Write("&clicktype=");
        // Installer clicks post clicktype 4, while the cloud links below post 3.
        __w.Write(HttpUtility.HtmlEncode(4));
        __w.Write("&isNotification=false', function () {\r\n                window.location = element.attr('href');\r\n            });\r\n        });\r\n\r\n        $(document).off('click', '.cloudLinkFromDialog');\r\n        $(document).on('click', '.cloudLinkFromDialog', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            $.post('");
        __w.Write(LS.General.PathPrefix());
        __w.Write("GlobalActions.aspx?action=addwebsiteclick&section=");
        __w.Write(HttpUtility.UrlEncode(Info.Title));
        __w.Write("&clicktype=");
        __w.Write(HttpUtility.HtmlEncode(3));
        // The non-offer Learn More link has href "#", so after the post nothing navigates; its
        // window.open in onclick has already run.
        __w.Write("&isNotification=false', function () {\r\n                if (element.attr('href') !== '#') {\r\n                    window.location = element.attr('href');\r\n                }\r\n            });\r\n        });\r\n    </script>\r\n\r\n    ");
        
            // The form is rendered after the style and script, inside the same null check.
            parameterContainer.Controls[0].RenderControl(__w);

        __w.Write("\r\n");

            }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public override int GetTypeHashCode()
    {
        return 1840900572;
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public override void ProcessRequest(System.Web.HttpContext context)
    {
        base.ProcessRequest(context);
    }
}
}
