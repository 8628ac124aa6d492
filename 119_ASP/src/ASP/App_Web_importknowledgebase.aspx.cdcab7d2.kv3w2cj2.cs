/*
 * Serves the page where knowledgebase articles are imported from a file, by filling two named
 * content areas of a master page. The "helpdeskhead" area gets the title, styles and the browser
 * script. The "helpdeskcontent" area gets the template link, the file picker, a loading panel and
 * a results panel. The constructor builds the page's file-dependency list once and keeps it in
 * static fields. FrameworkInitialize then builds the control tree, attaches that list and turns on
 * request validation. In the browser, the script posts the chosen file to
 * KnowledgebasePageActions.aspx with action=importarticles and fills the results panel from the
 * JSON reply.
 */
namespace ASP {
    using System.Configuration;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    using LS;
    
    
    /// <summary>
    /// Takes its page behaviour from Knowledgebase_ImportKnowledgebase and implements IHttpHandler,
    /// so ASP.NET can hand requests for the page path straight to this class.
    /// </summary>
    public class knowledgebase_knowledgebaseoptions_importknowledgebase_aspx : global::Knowledgebase_ImportKnowledgebase, System.Web.IHttpHandler {
        /// <summary>
        /// A static flag shared by every instance of this page. The constructor builds
        /// __fileDependencies only while this flag is false and sets it afterwards, so the list is
        /// built on the first construction and reused after that.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped form returned by GetWrappedFileDependencies. It is kept as an opaque
        /// object because FrameworkInitialize only passes it back to AddWrappedFileDependencies.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public knowledgebase_knowledgebaseoptions_importknowledgebase_aspx() {
            // Set on every instance, outside the one-time block, so each page object carries its
            // own app-relative path even after the static list already exists.
            this.AppRelativeVirtualPath = "~/Knowledgebase/KnowledgebaseOptions/ImportKnowledgebase.aspx";
            if ((global::ASP.knowledgebase_knowledgebaseoptions_importknowledgebase_aspx.@__initialized == false)) {
                // Six paths: the page and its code file, the options master and its code file, and
                // the outer main.master and its code file. The page depends on all of them.
                string[] values = new string[6];
                values[0] = "~/Knowledgebase/KnowledgebaseOptions/ImportKnowledgebase.aspx";
                values[1] = "~/Knowledgebase/KnowledgebaseOptions/KnowledgebaseOptions.master";
                values[2] = "~/Knowledgebase/KnowledgebaseOptions/KnowledgebaseOptions.master.cs";
                values[3] = "~/main.master";
                values[4] = "~/main.master.cs";
                values[5] = "~/Knowledgebase/KnowledgebaseOptions/ImportKnowledgebase.aspx.cs";
                global::ASP.knowledgebase_knowledgebaseoptions_importknowledgebase_aspx.@__fileDependencies = this.GetWrappedFileDependencies(values);
                global::ASP.knowledgebase_knowledgebaseoptions_importknowledgebase_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the "helpdeskhead" template into the container it is given.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // Makes the container draw itself by calling __RenderContent1 instead of rendering
            // child controls, so the head content comes from the single string write below.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head markup as one string. Its only run-time parts are the
        /// LS.General.PathPrefix() results, which are joined in on every render so the AJAX URL and
        /// image paths carry the current prefix.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The script keeps the last chosen FileList in importFile. Clicking Import with no
            // file calls CustomAlert. Otherwise it puts the first file in a FormData under
            // "importFile" and posts it with processData and contentType set to false, so jQuery
            // sends the multipart body as is. beforeSend clears ready, so further clicks do not
            // post while it stays false. On the error path, a 700 ms timer fades out #loading and
            // slides #importInfo in before setting ready back to true.
            @__w.Write(@"
     <title>Import Articles | Configuration</title>
    <style>
         .standardTable tr:nth-child(even) {
             background: none repeat scroll 0 0 var(--global-neutral-10);
         }
         #import {
             margin-left: 5px;
         }
    </style>
    <script type=""text/javascript"">
            var importFile;
            var ready = true;
            
            $(document).ready(function() {
                $(""#navigationLeft a#kbimport"").addClass(""active"");
            });
            
            $(document).on('change', '#importFileInput',function (event) {
                importFile = event.target.files;
            });

            $(document).on('click', ""#importBtn"", function () {
                var data = new FormData();
                if (importFile === undefined || importFile[0] === undefined) CustomAlert(""No file selected."", ""Error"", ""error"");
                else {
                    data.append(""importFile"", importFile[0]);
                    $('#frfileupload').contents().find('#loading').css(""visibility"", ""visible"");
                    if (ready) {
                        $.ajax({
                            url: '" + LS.General.PathPrefix() + @"Knowledgebase/KnowledgebasePageActions.aspx?action=importarticles',
                            type: 'POST',
                            data: data,
                            cache: true,
                            dataType: 'json',
                            processData: false,
                            contentType: false,
                            beforeSend: function () {
                                ready = false;
                                $(""#importInfo"").hide(""slide"", { direction: 'up' }, 600, function () {
                                    $(""#loading"").show(""fade"");
                                });
                            },
                            success: function (data) {
                                $(""#errormessage"").remove();
                                var table = $(""#rowErrors"");
                                table.find(""tbody"").empty();

                                if (!data.error) {
                                    $(""#messageIcon"").attr(""src"", """ + LS.General.PathPrefix() + @"images/evinformation.png"");
                                    $(""#messageblock"").append($(""<span/>"", { id: ""errormessage"", text: ""The knowledgebase article import was successful."" }));
                                    $(""#importInfo"").show(""slide"", { direction: 'up' }, 1000);
                                    $(""#successCount"").html(data.success).parent().parent().show();
                                    $(""#failCount"").html(data.failure).parent().parent().hide();
                                } else {
                                    $(""#messageIcon"").attr(""src"", """ + LS.General.PathPrefix() + @"images/everror.png"");
                                    $(""#messageblock"").append($(""<span/>"", { id: ""errormessage"", text: data.message }).css(""color"", ""var(--text-danger)""));
                                    $(""#successCount"").html(data.success).parent().parent().hide();
                                    $(""#failCount"").html(data.failure).parent().parent().show();

                                    if (data.rowerrors.length != 0) {
                                        $.each(data.rowerrors, function (index, rowError) {
                                            var row = $(""<tr/>"");
                                            row.append($(""<td/>"").text(rowError.rowNumber).css(""padding-left"", ""5px""));
                                            row.append($(""<td/>"").text(rowError.message).css(""color"", ""var(--text-danger)""));
                                            table.append(row);

                                        });
                                        table.show();
                                    } else {
                                        table.hide();
                                    }
                                    timeout = window.setTimeout(function () {
                                        $(""#loading"").hide(""fade"", function () {
                                            $(""#importInfo"").show(""slide"", { direction: 'up' }, 600, function () {
                                                ready = true;
                                            });
                                        });
                                    }, 700);

                                }
                                setTimeout(function () { $(""#loading"").hide(); }, 600);
                            },
                            error: function (data, error) {
                                $(""#loading"").hide();
                            }
                        });
                    }
                }
            });
            
    </script>
");
        }
        
        /// <summary>
        /// Builds the "helpdeskcontent" template the same way as __BuildControlContent1, but
        /// renders through __RenderContent2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Replaces child-control rendering with a call to __RenderContent2 for this container.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the body markup. The config bar comes from LsConfigBarControl.ToString(), and the
        /// loading label from LS.Tr.Do with "Treating File". The ids importFileInput, importBtn,
        /// loading, importInfo, messageblock, messageIcon, successCount, failCount and rowErrors
        /// are the ones the head script looks up. Renaming any of them breaks the script.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The script shows or hides whole count rows with .parent().parent(), which climbs
            // from the span through the td to the tr. The span, td, tr nesting of successCount and
            // failCount must therefore stay. For a reply {error:true, failure:2,
            // rowerrors:[{rowNumber:3},{rowNumber:7}]}, the failure row shows 2 and rowErrors gets
            // rows 3 and 7. Each value is inserted with .text(), so it appears as literal text.
            // Each reply first removes #errormessage and empties the tbody, so repeated imports
            // replace earlier results instead of stacking them.
            @__w.Write(@"
    <div id=""import"">
        " + (new LS.CustomControls.LsConfigBarControl() { Title = "Import Articles",Top=true }).ToString() + @"
            <div>
                <a href=""" + LS.General.PathPrefix() + @"templates/ImportKnowledgebaseArticles.xlsx""><img width=""16"" height=""16"" align=""absbottom"" src=""" + LS.General.PathPrefix() + @"images/page_excel.png""/> Download Import Template</a>
            </div>
            <div class=""lijntje"" style=""margin: 15px 0; width: 615px""></div>
            <div class=""yellowmessage"" style=""width:600px;"">
                <table>
                    <tr>
                        <td valign=""top""><img style=""width: 16px; height: 16px;"" alt="""" align=""absbottom"" src=""" + LS.General.PathPrefix() + @"images/lightbulb.png"" /></td>
                        <td valign=""top"">
                            Attachments need to be separated by '|', have an absolute path (ex: C:\Temp\image.png) and be in a directory accessible to 'Everyone' on the <b>webserver</b>.<br/>
                        </td>
                    </tr>
                </table>
            </div>
            <div class=""lijntje"" style=""margin: 15px 0; width: 615px""></div>
            <div style=""padding:6px; background: var(--surface-modal); border: 1px solid rgb(189, 189, 189); border-radius: 3px;width: 600px; margin-bottom: 15px"">
            <table style=""width: 100%"">
                 <tr>
                     <td style=""vertical-align: top""><div style=""width:96px;background: var(--surface-modal);height: 21px;padding: 5px;border: 1px solid rgb(189, 189, 189);border-radius: 3px;""><span style=""position: relative; top: 3px;"">File location: </span></div></td>
                     <td><input type=""file"" accept="".csv"" id=""importFileInput"" name=""importFileInput"" style=""width:470px; border: 1px solid rgb(189, 189, 189); padding: 5px; border-radius: 4px; background: var(--surface-modal);""/></td>
                 </tr>
                 <tr>
                     <td>&nbsp;</td>
                     <td>
                        <label style=""margin-left: 15px;"">Only .CSV files are accepted.</label>
                        <input style=""float: right;"" type=""button"" id=""importBtn"" value=""Import"" class=""btn""/>
                     </td>
                 </tr>
            </table>
            </div>
            <div style=""display:none; text-align: center; vertical-align: central; margin:10px; width: 600px;"" id=""loading"" >
                <img class=""loadingGif"" src=""" + LS.General.PathPrefix() + @"images/loading.gif"" width=""24"" height=""24""/>
                <br class=""clear""/>
                <span>" + LS.Tr.Do("Treating File", LS.Tr.TranslationEncoding.None, (new object[0])) + @" ...</span>
            </div>
            <div style=""display: none"" id=""importInfo"">
                    <div id=""messageblock"" style=""border: 1px solid rgb(189, 189, 189); border-radius: 4px; background: var(--surface-sunken); margin-bottom: 5px; padding:10px;width: 592px;"">
                        <img src=""" + LS.General.PathPrefix() + @"images/evinformation.png"" style=""vertical-align: middle"" id=""messageIcon"" width=""16"" height=""16""/>
                    </div>
                    <div style=""background: var(--surface-sunken); padding: 10px; border-radius: 3px; border: 1px solid rgb(189, 189, 189);width: 592px;"">
                        <div style=""background: var(--surface-sunken); padding: 5px; border-radius: 3px; margin-bottom: 5px; border: 1px solid rgb(158, 158, 158); display: inline-block;"">
                            <table>
                            <tbody>
                                <tr>
                                    <td><img src=""/images/s1.png"" width=""10"" height=""10""></td>
                                    <td><span>Successful Imports:</span></td>
                                    <td><span id=""successCount""></span></td>
                                </tr>
                                
                                <tr>
                                    <td><img src=""/images/s2.png"" width=""10"" height=""10""></td>
                                    <td><span>Errors:</span></td>
                                    <td><span id=""failCount""></span></td>
                                </tr>
                            </tbody>
                            </table>
                        </div>
                        <table id=""rowErrors"" class=""standardTable configtable"" style=""white-space: normal; float: inherit; width: 591px;"">
                            <thead>
                                <tr>
                                    <th style=""width: 25px"">Row</th>
                                    <th>Message</th>
                                </tr>
                            </thead>
                            <tbody></tbody>
                        </table>
                    </div>    
            </div>
            </div>                 
");
        }
        
        /// <summary>
        /// Sets up the page object before the lifecycle runs: page properties first, then culture,
        /// then the two content templates.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.knowledgebase_knowledgebaseoptions_importknowledgebase_aspx @__ctrl) {
    @__ctrl.Title = "";
    @__ctrl.MasterPageFile = "~/Knowledgebase/KnowledgebaseOptions/KnowledgebaseOptions.master";
    // No view-state field is written. The Import button is type="button" and posts through AJAX,
    // so no form postback happens that would read it.
    @__ctrl.EnableViewState = false;
    
    // Runs InitializeCulture before the templates are registered, so the culture is in place
    // before any rendering.
    this.InitializeCulture();
    
    
    // helpdeskhead
    this.AddContentTemplate("helpdeskhead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
    
    // helpdeskcontent
    this.AddContentTemplate("helpdeskcontent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
    
    
    ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
    ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        /// The steps run in a fixed order. The base class initialises first, then the control tree
        /// is built. The static dependency list is attached after that, so it must already exist,
        /// which the constructor ensures.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.knowledgebase_knowledgebaseoptions_importknowledgebase_aspx.@__fileDependencies);
            // HttpRequest.ValidateInput marks the form, query string and cookie collections for
            // checking. A value that looks like markup then throws HttpRequestValidationException
            // when it is read, including during the page's own processing.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant instead of computing a hash, so every instance reports the same
        /// value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1930022791;
        }
        
        /// <summary>
        /// Forwards to the base Page.ProcessRequest, which runs the full page lifecycle and writes
        /// the response.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
