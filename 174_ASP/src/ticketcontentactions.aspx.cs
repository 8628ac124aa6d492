/*
 * Builds and renders the popup forms for ticket configuration actions. The delete-ticket-type form
 * queries the other enabled ticket types and lists them with their icons as replacement choices.
 * When `ReturnList` holds entries, it also shows a warning that lists each configuration using the
 * type, with its records. The `__BuildControl...` methods create the form fields on the page and
 * give each the same post method, multipart encoding and `frmConfigPopup` class. The add-source
 * and delete-source forms produce their content through render delegates, while the
 * add-template-category form holds a fixed literal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Newtonsoft.Json;

namespace ASP
{
public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler
{
    /// <summary>
    /// Writes the whole delete-ticket-type form in one pass. The left cell holds the replacement
    /// choices and the right cell holds the optional conflict warning. The output ends with an
    /// empty hidden `newid` input.
    /// </summary>
    private void __Renderdeltickettypefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
    {
        __w.Write(@"
        <table>
            <tr>
                <td valign=""top"">
                    <p style=""width: 400px;"">All tickets with this type will change to the following type:</p>
        
                    ");
// Excludes the type named by the request's `id` value, so the type being deleted can never be
// picked as its own replacement, and also excludes disabled types. The id is passed as the
// parameter `@p1` rather than being concatenated into the SQL.
DataTable dl = LS.DB.ExecuteDataset("SELECT tickettypeid, typename, icon FROM htbltickettypes WHERE tickettypeid <> @p1 AND enabled = 1 ORDER BY typename", new IDbDataParameter[] { LS.DB.NewDBParameter("@p1", Request["id"]) });
__w.Write(@"
        
                    <div style=""max-height: 350px; overflow-y: auto;"">
                        <table id=""replacementTypesTbl"" cellpadding=""5"" cellspacing=""5"">
                            ");
foreach (DataRow x in dl.Rows)
{
__w.Write(@"
                                <tr data-id=""");
// Each row's `data-id` carries the replacement type's id, so the row itself identifies the choice.
__w.Write(System.Web.HttpUtility.HtmlEncode(x["tickettypeid"]));
__w.Write(@""">
                                    <td><img alt="""" src=""");
__w.Write(LS.General.PathPrefix());
__w.Write(@"helpdesk/icons/");
// The icon file name is URL-encoded because it becomes part of the `src` path, not plain text.
__w.Write(System.Web.HttpUtility.UrlEncode(x["icon"].ToString()));
__w.Write(@""" valign=""absbottom"" width=""16"" height=""16""/></td>
                                    <td>");
__w.Write(System.Web.HttpUtility.HtmlEncode(x["typename"]));
__w.Write(@"</td>
                                </tr>
                            ");
}
__w.Write(@"
                        </table>
                    </div>
                </td>
                <td valign=""top"">
                    ");
                    // With an empty `ReturnList` nothing is written here, and the right-hand cell
                    // stays empty.
                    if(ReturnList.Count > 0)
                    {
                        __w.Write(@"
                        <table style=""background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 0px; width: 420px;"">
                            <tr>
                                <td valign=""top""><img alt="""" src=""");
__w.Write(LS.General.PathPrefix());
__w.Write(@"images/p2.gif"" align=""absbottom"" width=""20"" height=""20""/></td>
                                <td valign=""top"">
                                    <p style=""margin-top: 0px;"">
                                        <b>Warning: </b>this ticket type is used in the following configurations. The ticket type will be replaced with the one selected.
                                    </p>
                                    <div style=""max-height: 320px; overflow-y: auto;"">
                                        <ul style=""list-style-type: none; margin: 0px 0px 20px 15px; padding: 0px;"">
                                            ");
// `config` is dynamic, so `Image`, `Title`, `Link` and `Data` are resolved at run time. An element
// lacking one of them fails only when this loop reaches it.
foreach(dynamic config in ReturnList)
{
__w.Write(@"
                                                    <li>
                                                        <table>
                                                            <tr>
                                                                <td><img alt="""" src=""");
__w.Write(LS.General.PathPrefix());
__w.Write(@"images/");
__w.Write(System.Web.HttpUtility.HtmlEncode(config.Image));
__w.Write(@""" width=""16"" height=""16"" align=""absbottom""/></td>
                                                                <td style=""width: 100%;""><b>");
__w.Write(config.Title);
__w.Write(@":</b></td>
                                                                <td align=""right"">
                                                                    <a href=""");
__w.Write(LS.General.PathPrefix());
__w.Write(config.Link);
__w.Write(@""" target=""_blank"" style=""float: right; font-size: 12px;"">Edit</a>
                                                                </td>
                                                            </tr>
                                                        </table>
                                                        <ul style=""margin: 0px 0px 10px 40px; padding: 0px;"" id=""");
// Builds the inner list id from the title, compared case-insensitively through `ToLower`. For
// example, "Automatic Closing Rules" yields `autoCloseConflicts`, while any other title, such as
// "Templates", yields `templateConflicts`.
__w.Write(config.Title.ToLower() == "automatic closing rules" ? "autoClose" : "template");
__w.Write(@"Conflicts"">
                                                            ");
// `Data` is read as a non-generic enumerable. The `foreach` then casts each element to
// `KeyValuePair<int, string>`, so an element of any other type throws during rendering.
IEnumerable records = config.Data;
foreach (KeyValuePair<int, string> valueField in records)
{
__w.Write(@"
                                                                <li data-id=""");
// The key becomes the list item's `data-id`, and the value below becomes its visible label. Both
// are HTML-encoded.
__w.Write(System.Web.HttpUtility.HtmlEncode(valueField.Key));
__w.Write(@""">
                                                                    <label>");
__w.Write(System.Web.HttpUtility.HtmlEncode(valueField.Value));
__w.Write(@"</label>
                                                                </li>
                                                            ");
}
__w.Write(@"
                                                        </ul>
                                                    </li>
                                            ");
}
__w.Write(@"
                                        </ul>
                                    </div>
                                </td>
                            </tr>
                        </table>
                    ");
                    }
// The hidden `newid` input sits after the outer table, so it is emitted whether or not the warning
// block appears.
__w.Write(@"
                </td>
            </tr>
        </table>
        <input type=""hidden"" id=""newid"" name=""newid""/>
    ");
    }


    /// <summary>
    /// Builds the add-template-category form. Its content is a single `LiteralControl` added as a
    /// parsed child rather than a render delegate, so its markup is fixed: one required name field.
    /// </summary>
    private System.Web.UI.HtmlControls.HtmlForm __BuildControladdtemplatecategoryfrm()
    {
        
        this.addtemplatecategoryfrm = new global::System.Web.UI.HtmlControls.HtmlForm();
        
        this.addtemplatecategoryfrm.ID = "addtemplatecategoryfrm";
        this.addtemplatecategoryfrm.Method = "post";
        this.addtemplatecategoryfrm.Enctype = "multipart/form-data";
        ((System.Web.UI.IAttributeAccessor)(this.addtemplatecategoryfrm)).SetAttribute("class", "frmConfigPopup");
        ((System.Web.UI.IParserAccessor)(this.addtemplatecategoryfrm)).AddParsedSubObject(new System.Web.UI.LiteralControl(@"
        <table>
            <tr>
                <td><label for=""name"">Name:</label></td>
                <td><input type=""text"" id=""name"" name=""name"" style=""width: 250px;"" class=""required""/></td>
            </tr>
        </table>
    "));
        
        return this.addtemplatecategoryfrm;
    }

    /// <summary>
    /// Creates the add-source form and assigns it to the `addsourcefrm` field. The form's content
    /// is not built here: the render delegate set below writes it when the form renders.
    /// </summary>
    private System.Web.UI.HtmlControls.HtmlForm __BuildControladdsourcefrm()
    {
        
        this.addsourcefrm = new global::System.Web.UI.HtmlControls.HtmlForm();
        
        this.addsourcefrm.ID = "addsourcefrm";
        this.addsourcefrm.Method = "post";
        this.addsourcefrm.Enctype = "multipart/form-data";
        ((System.Web.UI.IAttributeAccessor)(this.addsourcefrm)).SetAttribute("class", "frmConfigPopup");
        // Because the content comes from this delegate, the icon list is read from `icons` at
        // render time rather than when the control is built.
        this.addsourcefrm.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddsourcefrm));
        
        return this.addsourcefrm;
    }

    private void __Renderaddsourcefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
    {
__w.Write(@" 
    <table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif;font-size:12px"">
        <tr>
            <td valign=""top"">Name:</td>
            <td valign=""top""><input type=""text"" id=""name"" name=""name"" class=""required"" style=""width: 220px;""/></td>
        </tr>
        <tr>
            <td>Icon:</td>
            <td>
                <select name=""icon"" title=""icon"" id=""icon"">
                    ");
// Writes one option per entry in `icons`, with the file name as both the value and the visible
// text. The inline background image shows the icon file itself beside the text.
foreach(string i in icons)
{
__w.Write(@"
                        <option style=""background-image: url(");
__w.Write(LS.General.PathPrefix());
__w.Write(@"helpdesk/icons/");
__w.Write(i);
__w.Write(@"); background-repeat: no-repeat; background-position-y: center; padding-left: 20px;"" value=""");
__w.Write(System.Web.HttpUtility.HtmlEncode(i));
__w.Write(@""">");
__w.Write(System.Web.HttpUtility.HtmlEncode(i));
__w.Write(@"</option>
                    ");
}
__w.Write(@"
                </select>
            </td>
        </tr>
        <tr>
            <td valign=""top"">Description:</td>
            <td valign=""top""><textarea id=""description"" name=""description"" rows=""2"" class=""nospecialsigns"" style=""width: 220px;""></textarea></td>
        </tr>
    </table>
");

    }

    /// <summary>
    /// Creates the delete-source form with the same post method, multipart encoding and popup class
    /// as the other forms. Its content comes from the `__Renderdelsourcefrm` delegate.
    /// </summary>
    private System.Web.UI.HtmlControls.HtmlForm __BuildControldelsourcefrm()
    {
        
        this.delsourcefrm = new global::System.Web.UI.HtmlControls.HtmlForm();
        
        this.delsourcefrm.ID = "delsourcefrm";
        this.delsourcefrm.Method = "post";
        this.delsourcefrm.Enctype = "multipart/form-data";
        ((System.Web.UI.IAttributeAccessor)(this.delsourcefrm)).SetAttribute("class", "frmConfigPopup");
        this.delsourcefrm.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderdelsourcefrm));
        
        return this.delsourcefrm;
    }
}
}
