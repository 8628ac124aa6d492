/*
 * Serves the HTML fragments for the e-mail alert configuration dialogs. The control tree is built
 * in code at initialization, then written out in pieces chosen by the action query value.
 * FrameworkInitialize creates forms, text boxes and two ListViews, keeps them in fields, and
 * installs RenderPage as the render delegate, so a control appears only when RenderPage or one of
 * its helpers renders it. Each helper wraps one prepared control in inline jQuery script and
 * styles, and the ListViews turn bound rows into raw HTML through DataBinding handlers that read
 * columns with Eval. Nothing is written on a postback.
 */
using Miletra;
using LS;
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Configuration_Emailalerts_Emailactions : LSPage
{
    /// <summary>
    /// Display names for the Compare select, in option order. AppendOptions gives entry i the value
    /// i+1, so Computer is 1 and Message is 8, matching the fixed option lists in the template row
    /// and the filter form.
    /// </summary>
    private static readonly string[] CompareNames = { "Computer", "EventID", "Eventtype", "Logfile", "Source", "User", "Domain", "Message" };
    /// <summary>
    /// Display names for the Operator select, numbered the same way: Equal is 1 through Not Like at
    /// 4.
    /// </summary>
    private static readonly string[] OperatorNames = { "Equal", "Not Equal", "Like", "Not Like" };

    /// <summary>
    /// These control fields are assigned by the Build methods during FrameworkInitialize, and
    /// RenderPage and its helpers render them by reference, so every Build method must run before
    /// rendering.
    /// </summary>
    protected TextBox Mailgroup;
    protected TextBox Members;
    protected HtmlForm frmaddmailreport;
    protected ListView lstreports;
    protected HtmlForm frmAddeventlogalert;
    protected ListView lstAlertDetails;
    protected TextBox Filter;
    protected HtmlForm frmAddfilter;
    protected HtmlForm Form1;

    /// <summary>
    /// CreatePopupForm gives the group form no ID, so this field is the only handle RenderPage has
    /// on it.
    /// </summary>
    private HtmlForm mailgroupForm;

    protected override void FrameworkInitialize()
    {
        // The base call comes first, and the settings below then apply to the whole page before
        // any child control exists.
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        // View state and event validation are off, and RenderPage writes nothing on a postback.
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();

        // Adding the controls here creates them and fills the fields. This order does not set the
        // output order, because RenderPage picks and renders each control explicitly.
        Controls.Add(BuildMailgroupForm());
        Controls.Add(BuildMailreportForm());
        Controls.Add(BuildReportsList());
        Controls.Add(BuildEventlogalertForm());
        Controls.Add(BuildAlertDetailsList());
        Controls.Add(BuildFilterForm());
        Controls.Add(BuildTimeSchedulesForm());
        // With a render delegate set, the page's children are no longer rendered on their own.
        // RenderPage replaces that step and decides which of the controls above reach the
        // response.
        SetRenderMethodDelegate(RenderPage);

        // Marks the request collections for validation, which takes effect when they are read
        // later, such as Request["action"] in RenderPage.
        Request.ValidateInput();
    }

    /// <summary>
    /// Builds a themed TextBox. The skin is applied first, so the class, ID and inline style set
    /// afterwards take precedence over skin values.
    /// </summary>
    private TextBox CreateTextBox(string id, string cssClass, string style)
    {
        TextBox box = new TextBox();
        box.ApplyStyleSheetSkin(this);
        box.CssClass = cssClass;
        box.ID = id;
        box.Attributes["style"] = style;
        return box;
    }

    /// <summary>
    /// Creates a form with the frmConfigPopup class. With a null id the control keeps an
    /// automatically generated ID, as the mail group form does.
    /// </summary>
    private static HtmlForm CreatePopupForm(string id)
    {
        HtmlForm form = new HtmlForm();
        if (id != null)
        {
            form.ID = id;
        }
        form.Attributes["class"] = "frmConfigPopup";
        return form;
    }

    private HtmlForm BuildMailgroupForm()
    {
        // Group name and member fields. The classes required, nosinglequotes and emailgroup are
        // only emitted as markup, and nothing in this method checks them. The separator help text
        // below the form is written by RenderPage.
        mailgroupForm = CreatePopupForm(null);
        mailgroupForm.Controls.Add(new LiteralControl("\r\n    <label style=\"width:90px;\">Group name:</label>\r\n    "));
        Mailgroup = CreateTextBox("Mailgroup", "required nosinglequotes", "width:350px;");
        mailgroupForm.Controls.Add(Mailgroup);
        mailgroupForm.Controls.Add(new LiteralControl("\r\n    <br class=\"clear\"/>\r\n    <label style=\"width:90px;\">Members:</label>\r\n    "));
        Members = CreateTextBox("Members", "required emailgroup", "width:350px;");
        mailgroupForm.Controls.Add(Members);
        mailgroupForm.Controls.Add(new LiteralControl("\r\n"));
        return mailgroupForm;
    }

    private HtmlForm BuildMailreportForm()
    {
        frmaddmailreport = CreatePopupForm("frmaddmailreport");
        // Carries two hidden inputs, Reportquery and Reporttitle, which the script in
        // RenderMailreport fills from the selected report row.
        frmaddmailreport.Controls.Add(new LiteralControl(@"
    <div>
    <input type=""hidden"" name=""Reportquery"" id=""Reportquery""/>
    <input type=""hidden"" name=""Reporttitle"" id=""Reporttitle""/>
</div>
"));
        return frmaddmailreport;
    }

    private ListView BuildReportsList()
    {
        lstreports = new ListView();
        lstreports.ApplyStyleSheetSkin(this);
        // The layout supplies the table shell, and the item template binds each report row through
        // BindReportsItem. The extractor argument is null, so values only flow out to markup.
        lstreports.LayoutTemplate = new CompiledTemplateBuilder(BuildReportsLayout);
        lstreports.ItemTemplate = new CompiledBindableTemplateBuilder(BuildReportsItem, null);
        lstreports.ID = "lstreports";
        return lstreports;
    }

    private void BuildReportsLayout(Control container)
    {
        container.Controls.Add(new LiteralControl(@"
            <table id=""reportstable"" class=""selecttable configtable"">
                <tbody>
                     "));
        // Bound item rows go where this placeholder sits, between the opening tbody and the
        // closing markup.
        container.Controls.Add(new PlaceHolder { ID = "Itemplaceholder" });
        container.Controls.Add(new LiteralControl(@"
                </tbody>
               
            </table>
        "));
    }

    private void BuildReportsItem(Control container)
    {
        Literal row = new Literal();
        // The Literal's text is filled only when the item is data bound, so its content depends on
        // the data item current at that moment.
        row.DataBinding += BindReportsItem;
        container.Controls.Add(row);
    }

    private void BindReportsItem(object sender, EventArgs e)
    {
        // Eval reads from the item being bound. Convert.ToString turns null or DBNull into an
        // empty string, so such values give empty attributes instead of an exception.
        string reportquery = Convert.ToString(Eval("Reportquery"), CultureInfo.CurrentCulture);
        string reporttitle = Convert.ToString(Eval("Reporttitle"), CultureInfo.CurrentCulture);

        StringBuilder row = new StringBuilder();
        // The row id holds the encoded query and the title holds the encoded title. The browser
        // decodes attributes, so the click handler in RenderMailreport reads back the original
        // text: a title of A&B is stored as A&amp;B, and this.title returns A&B.
        row.Append("\r\n            <tr id=\"").Append(HttpUtility.HtmlEncode(reportquery)).Append("\" title=\"").Append(HttpUtility.HtmlEncode(reporttitle)).Append("\" >");
        row.Append("\r\n                <td><img src=\"../../images/rep.png\" /></td>");
        row.Append("\r\n                <td>").Append(HttpUtility.HtmlEncode(reporttitle)).Append("</td>");
        // The link target and its icon are both prefixed with LS.General.PathPrefix(), unlike the
        // relative image path in the first cell.
        row.Append("\r\n                <td style=\"text-align: center;\"><a href=\"").Append(LS.General.PathPrefix());
        row.Append("configuration/Emailalerts/Emailactions.aspx\" rel=\"edittsysreports\" class=\"table-action-push\"><img src=\"").Append(LS.General.PathPrefix());
        row.Append("images/add.png\" /></a></td>\r\n            </tr>\r\n        ");
        ((Literal)sender).Text = row.ToString();
    }

    private HtmlForm BuildEventlogalertForm()
    {
        frmAddeventlogalert = CreatePopupForm("frmAddeventlogalert");
        // These three are ordinary text inputs moved off-screen, so they stay invisible but still
        // belong to the form and keep their classes. The event alert script fills them with the
        // selected row's event ID, source name and source name ID.
        frmAddeventlogalert.Controls.Add(new LiteralControl(@"
        <input id=""EventID""  name=""EventID"" style=""position: fixed; left: -9999px;"" class=""nospecialsigns""/>
        <input id=""Sourcename"" name=""Sourcename"" style=""position: fixed; left: -9999px;"" class=""nospecialsigns verror""/>
        <input id=""SourcenameID"" name=""SourcenameID"" style=""position: fixed; left: -9999px;"" class=""nospecialsigns""/>
    "));
        return frmAddeventlogalert;
    }

    private ListView BuildAlertDetailsList()
    {
        lstAlertDetails = new ListView();
        lstAlertDetails.ApplyStyleSheetSkin(this);
        // Built the same way as the reports list, except that its layout ends with a data-bound
        // Literal instead of closing markup.
        lstAlertDetails.LayoutTemplate = new CompiledTemplateBuilder(BuildAlertDetailsLayout);
        lstAlertDetails.ItemTemplate = new CompiledBindableTemplateBuilder(BuildAlertDetailsItem, null);
        lstAlertDetails.ID = "lstAlertDetails";
        return lstAlertDetails;
    }

    private void BuildAlertDetailsLayout(Control container)
    {
        container.Controls.Add(new LiteralControl(@"
            <table  id=""tblAlertDetails"" class=""configtable""> 
                <thead>
                    <tr>
                        <th class=""dummy"">FilterID</th>
                        <th>Compare</th>
                        <th>Operator</th>
                        <th>Filter</th>
                        <th></th>
                    </tr>
                </thead>
                <tbody>
                     "));
        container.Controls.Add(new PlaceHolder { ID = "Itemplaceholder" });

        // This Literal writes a fixed template row and also the closing tbody and table tags.
        // Those tags follow every bound item row only because the Literal is added after the
        // placeholder.
        Literal templateRow = new Literal();
        templateRow.DataBinding += BindAlertDetailsTemplateRow;
        container.Controls.Add(templateRow);
    }

    private void BindAlertDetailsTemplateRow(object sender, EventArgs e)
    {
        StringBuilder row = new StringBuilder();
        // The dummy row has Compare and Operator selects with every option and none selected, an
        // empty FilterID cell, a Comparevalue cell and a delete link. Its cells come in the same
        // order as bound rows, and its option values use the same 1-based numbering as
        // CompareNames and OperatorNames.
        row.Append(@"
               <tr class=""dummy"">
               
                <td>
                    <select title=""Compare"">
                        <option value=""1"" >computer</option>
                        <option value=""2"">EventID</option>
                        <option value=""3"">Eventtype</option>
                        <option value=""4"">Logfile</option>
                        <option value=""5"">Source</option>
                        <option value=""6"" >User</option>
                        <option value=""7"" >Domain</option>
                        <option value=""8"">Message</option>
                    </select>
                </td>
                <td><select title=""Operator"">
                        <option value=""1"" >Equal</option>
                        <option value=""2"">Not Equal</option>
                        <option value=""3"">Like</option>
                        <option value=""4"">Not Like</option>
                    </select>
                </td>
                    <td axis=""FilterID"" class=""dummy""></td>

                <td >");
        // Comparevalue and PathPrefix are read with Eval as in the item rows, and Convert.ToString
        // turns a null result into an empty string.
        row.Append(HttpUtility.HtmlEncode(Convert.ToString(Eval("Comparevalue"), CultureInfo.CurrentCulture)));
        row.Append("</td>\r\n                <td style=\"text-align: center;\"><a href=\"");
        row.Append(Convert.ToString(Eval("PathPrefix"), CultureInfo.CurrentCulture));
        row.Append("configuration/Emailalerts/Emailactions.aspx\" rel=\"delalertdetails\" class=\"table-action-deletelink\"><img src=\"");
        row.Append(Convert.ToString(Eval("PathPrefix"), CultureInfo.CurrentCulture));
        row.Append(@"images/delete16.png"" /></a></td>
            </tr>
                </tbody>
               
            </table>
        ");
        ((Literal)sender).Text = row.ToString();
    }

    private void BuildAlertDetailsItem(Control container)
    {
        Literal row = new Literal();
        row.DataBinding += BindAlertDetailsItem;
        container.Controls.Add(row);
    }

    /// <summary>
    /// Builds one filter row: Compare and Operator selects with the stored choice marked by
    /// AppendOptions, a FilterID cell with class dummy, the filter text, and a delete link. The
    /// filter text is the fourth cell, which the Compare change handler in RenderAlertDetails
    /// replaces.
    /// </summary>
    private void BindAlertDetailsItem(object sender, EventArgs e)
    {
        StringBuilder row = new StringBuilder();
        row.Append("\r\n            <tr>\r\n              \r\n                <td>\r\n                    <select title=\"Compare\">");
        AppendOptions(row, CompareNames, "Compare");
        row.Append("\r\n                    </select>\r\n                </td>\r\n                <td>\r\n                    <select title=\"Operator\">");
        AppendOptions(row, OperatorNames, "Operator");
        row.Append("\r\n                    </select>\r\n                </td>\r\n                  <td axis=\"FilterID\" class=\"dummy\">");
        // FilterID is written as the text of the cell marked axis FilterID, not as a row
        // attribute.
        row.Append(Convert.ToString(Eval("FilterID"), CultureInfo.CurrentCulture));
        row.Append("</td>\r\n                <td>");
        // Comparevalue is HTML-encoded and then passed, with the row's Compare value, to
        // LS.CF.Emailactions.Selectortext, whose result is written unchanged. Here .ToString() is
        // called directly, so a null Comparevalue or Compare throws, while DBNull gives an empty
        // string.
        row.Append(LS.CF.Emailactions.Selectortext(HttpUtility.HtmlEncode(Eval("Comparevalue").ToString()), Eval("Compare").ToString()));
        row.Append("</td>\r\n               \r\n                <td style=\"text-align: center;\"><a href=\"");
        row.Append(Convert.ToString(Eval("PathPrefix"), CultureInfo.CurrentCulture));
        row.Append("configuration/Emailalerts/Emailactions.aspx\" rel=\"delalertdetails\" class=\"table-action-deletelink\"><img src=\"");
        row.Append(Convert.ToString(Eval("PathPrefix"), CultureInfo.CurrentCulture));
        row.Append("images/delete16.png\" /></a></td>\r\n            </tr>\r\n        ");
        ((Literal)sender).Text = row.ToString();
    }

    private void AppendOptions(StringBuilder html, string[] names, string field)
    {
        for (int i = 0; i < names.Length; i++)
        {
            // Option values are 1-based and culture-invariant. For example names[2] gets value 3,
            // which in the Compare list is Eventtype, the value the client handler turns into a
            // dropdown.
            string value = (i + 1).ToString(CultureInfo.InvariantCulture);
            html.Append("\r\n                        <option value=\"").Append(value).Append("\" ");
            // The bound field's value and the option value go to
            // LS.CF.Emailactions.CompareSelected, and its result is written inside the option tag
            // before the closing bracket. Eval runs once per option, so each row reads Compare
            // eight times and Operator four times.
            html.Append(LS.CF.Emailactions.CompareSelected(Eval(field).ToString(), value));
            html.Append(">").Append(names[i]).Append("</option>");
        }
    }

    /// <summary>
    /// Builds the add-filter popup: fixed Compare and Operator selects followed by a Filter text
    /// box.
    /// </summary>
    private HtmlForm BuildFilterForm()
    {
        frmAddfilter = CreatePopupForm("frmAddfilter");
        // The Compare select posts under the name compare while its id is Compare. Its options,
        // like the Operator options, use the same values as the bound rows.
        frmAddfilter.Controls.Add(new LiteralControl(@"
    <label>Compare:</label>
                 <select id=""Compare"" name=""compare"" title=""Compare"" style=""width:120px;"">
                        <option value=""1"">Computer</option>
                        <option value=""2"">EventID</option>
                        <option value=""3"">Eventtype</option>
                        <option value=""4"">Logfile</option>
                        <option value=""5"">Source</option>
                        <option value=""6"">User</option>
                        <option value=""7"">Domain</option>
                        <option value=""8"">Message</option>
                    </select>
    
    

    <br class=""clear""/>
    <label>Operator:</label>
    <select title=""Operator"" id=""Operator"" name=""Operator"" style=""width:120px;"">
        <option value=""1"">Equal</option>
        <option value=""2"">Not Equal</option>
        <option value=""3"">Like</option>
        <option value=""4"">Not Like</option>
    </select>

    <br class=""clear""/>
    <label>Filter:</label>
    "));
        // The Filter box is the only server control in this form; the markup around it is static.
        Filter = CreateTextBox("Filter", "required", "border:1px solid #CCCCCC;width:120;");
        frmAddfilter.Controls.Add(Filter);
        frmAddfilter.Controls.Add(new LiteralControl("\r\n    \r\n\r\n"));
        return frmAddfilter;
    }

    /// <summary>
    /// Unlike the popup forms, this form gets no frmConfigPopup class. It holds the time schedule
    /// table that the script in RenderTimeSchedules turns into a server-side DataTable, and the
    /// hidden tempSelectedTimeSchedules input where that script keeps the selection.
    /// </summary>
    private HtmlForm BuildTimeSchedulesForm()
    {
        Form1 = new HtmlForm();
        Form1.ID = "Form1";
        Form1.Controls.Add(new LiteralControl(@"
    <div id=""tblTimeSchedulewrap"" style=""height: 376px; width: 370px;max-width: 390px; overflow-x:hidden;"">
        <input type=""hidden"" id=""tempSelectedTimeSchedules""/>
        <table id=""addTimeScheduletable"" class=""selecttable"" style=""width: 320px;"">
            <thead>
                <tr>
                    <th class=""focusedElement""></th>
                    <th>Time schedules</th>
                </tr>
                <tr>
                    <th></th>
                    <th style=""padding-right: 4px""><input type=""text"" id=""search_1"" class=""colsearch"" data-testid=""input-colsearch-search_1"" style=""width: 320px"" /></th>
                </tr>
                
            </thead>
            <tbody></tbody>
       </table>
        
    </div>

      "));
        return Form1;
    }

    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        // The headers are set before any fragment is written, so every branch goes out uncached,
        // including an empty response. An Expires of -1 marks the response as already expired.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        // Action names here are compared case-sensitively, and at most one of these branches runs.
        // A postback, a missing action, or a value matched neither here nor below writes nothing
        // from this method. That includes the geteventdetails and gettimeschedules requests made
        // by the client script.
        if (!IsPostBack && Request["action"] == "addmailgroup")
        {
            mailgroupForm.RenderControl(writer);
            writer.Write(@"

<br class=""clear""/><br />
If you need to assign multiple e-mail addresses to a group use "";"" as a separator.<br />
<strong>Example:</strong>
mail@domain.com;mail2@domain.com
");
        }
        else if (!IsPostBack && Request["action"] == "addmailreport")
        {
            RenderMailreport(writer);
        }
        else if (!IsPostBack && Request["action"] == "addeventalert")
        {
            RenderEventalert(writer);
        }
        else if (!IsPostBack && Request["action"] == "getalertdetails")
        {
            RenderAlertDetails(writer);
        }
        else if (!IsPostBack && Request["action"] == "addFilter")
        {
            frmAddfilter.RenderControl(writer);
            writer.Write("\r\n");
        }

        // This check stands apart and is case-insensitive, so addTimeSchedules also matches. The
        // ?? guard lets a missing action reach ToLower as an empty string.
        if ((Request["action"] ?? "").ToLower() == "addtimeschedules" && !IsPostBack)
        {
            RenderTimeSchedules(writer);
        }
    }

    /// <summary>
    /// Writes the selection script before the form and list it refers to. On document ready,
    /// clicking an unselected row marks it, unmarks the previous row kept in prev, and copies the
    /// row's id and title into the hidden Reportquery and Reporttitle inputs. Clicking an already
    /// selected row does nothing.
    /// </summary>
    private void RenderMailreport(HtmlTextWriter writer)
    {
        writer.Write(@"

<script type=""text/javascript"">
    var prev;
    $(document).ready(function () {
        $(""#reportstable tr"").click(function (sender) {
            //add class
            if (!$(this).hasClass(""selected"")) {
                $(this).addClass(""selected"");
                if (prev != undefined) prev.removeClass(""selected"");
                prev = $(this);
                $(""#Reportquery"").val(this.id);
                $(""#Reporttitle"").val(this.title);

            } else {

            }
        });
    });
</script>
");
        frmaddmailreport.RenderControl(writer);
        writer.Write("\r\n ");
        // The reports list renders from its current state, so its rows appear only if it was data
        // bound before rendering.
        lstreports.RenderControl(writer);
        writer.Write("\r\n    <div id=\"reportdetails\"></div>\r\n\r\n");
    }

    private void RenderEventalert(HtmlTextWriter writer)
    {
        // Clicking a data row selects it and copies its source name, event code and last-cell
        // SourcenameID into the edit boxes and the off-screen inputs. It then fetches
        // geteventdetails for that row and shows the reply as plain text in dialogpart. Typing in
        // an edit box copies the value into EventID or Sourcename, and the source box gets the
        // verror class while it contains angle brackets or their entity forms. On load the first
        // row is clicked, and the three header spans forward their clicks to the hidden thead
        // cells that sorttable made sortable.
        writer.Write(@"
  <script type=""text/javascript"">
     
      var prev;
      $(document).ready(function () {

          sorttable.makeSortable($(""#tbleventlogalert"")[0]);

          $(""#tbleventlogalert tr:not(:has(th))"").click(function (sender) {

              //add class
              if (!$(this).hasClass(""selected"")) {
                  $(this).addClass(""selected"");
                  if (prev != undefined) prev.removeClass(""selected"");
                  prev = $(this);
                  $(""#eventsourceEdit"").val(this.title);
                  $(""#eventidEdit"").val(this.id);
                  
                  $(""#EventID"").val(this.id);
                  $(""#Sourcename"").val(this.title);
                  $(""#SourcenameID"").val($(""td:last-child"", this).text());

                  var src = """);
        // The path prefix starts the geteventdetails URL inside the script string. EventID and
        // SourcenameID are appended in the browser from the clicked row.
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"Configuration/Emailalerts/Emailactions.aspx?action=geteventdetails"";
                  src += ""&EventID="" + this.id;
                  src += ""&SourcenameID="" + $(""td:last-child"", this).text();

                  $.get(src, function (data) {
                      $(""#dialogpart"").text(data);
                  });

              } else {
              }
          });
          

          $(""#DialogLoader"").after($(""#dialogpart""));
          $(""#DialogLoader"").before($(""#tblheader""));
          $(""#dialogpart"").before($(""#editevent""));

          $(document).on('keyup', '#eventsourceEdit', function () {
              $(""#Sourcename"").val($(""#eventsourceEdit"").val());
              if(/&gt|&lt|&#x3C;|&#x3E;|[<>]/.test($(""#eventsourceEdit"").val())) {
                  $(""#eventsourceEdit"").addClass(""verror"");
              } else {
                  $(""#eventsourceEdit"").removeClass(""verror"");
              }
          });

          $(document).on('keyup', '#eventidEdit', function () {
              $(""#EventID"").val($(""#eventidEdit"").val());
          });

          $(""#tbleventlogalert tr:not(:has(th)):first"").trigger(""click"");


          //catch and redirect th clicks

          $(""#sortevent"").on(""click"", function (event) {
              event.preventDefault();
              $(""#tbleventlogalert thead tr th:nth-child(2)"").trigger(""click"");
          });
          $(""#sorteventid"").on(""click"", function (event) {
              event.preventDefault();
              $(""#tbleventlogalert thead tr th:nth-child(3)"").trigger(""click"");
          });
          $(""#sorteventtotal"").on(""click"", function (event) {
              event.preventDefault();
              $(""#tbleventlogalert thead tr th:nth-child(4)"").trigger(""click"");
          });
          $(""#tbleventlogalert thead"").hide();

          $('#DialogLoader').css('max-height', parseInt($(window).height()) - 250 + 'px');
      });


    
  </script>
  <style type=""text/css"">
      #dialogpart {
        background-color: var(--surface-page);
        color: var(--text-primary-muted);
        padding: 5px;
        height: 90px;
        overflow-y: auto;
        width: 610px;
      }
      #lsteventlogalertslist {
          width: 500px;
          float: left;
      }
      #eventalertdetail {
          width: 100%;
          float: left;
          height: 60px;
      }
      #tbleventlogalert {
        
          padding: 0px;
          margin: 0px;
          table-layout: fixed;
          width: 600px;
      }
      #tbleventlogalert tbody tr:nth-child(2n) {
          background: var(--surface-muted);
      }
      #tbleventlogalert td 
      {
           overflow: hidden;
           text-overflow: ellipsis;
           white-space: nowrap;
           
       }
       #tbleventlogalert th {
           text-align: right;
       }
        #tbleventlogalert td:nth-child(3),#tbleventlogalert td:nth-child(4) 
        {
             text-align: right;
        }
      #DialogLoader {
          padding: 0;
          overflow-x: hidden;
          border-bottom: 1px solid grey;
          
      }
      #tblheader span {
          cursor: pointer;
          -webkit-touch-callout: none;
          user-select: none;
      }
      #editevent{
         padding-top:10px;
         background-color: var(--surface-page);
      }
  </style>
  <div id=""editevent""><input type=""text"" style=""width:390px;margin-left:20px;"" id=""eventsourceEdit"" class=""required"" name=""sourceEdit""/> <input type=""text"" id=""eventidEdit"" style=""width:82px;margin-left:45px;"" name=""eventEdit""/></div>     
  <div id='dialogpart'></div>

    ");
        // The form follows the editevent and dialogpart blocks, which the script later moves
        // around DialogLoader.
        frmAddeventlogalert.RenderControl(writer);
        writer.Write(@"
     
    
    <div id=""tblheader"" style=""border-bottom: 1px solid grey; background-color: var(--surface-invert); text-align: right;width: 100%"">
        <span id=""sortevent"" style=""width: 350px; float: left; text-align: left; padding-left: 30px;"">Event</span>
        <span id=""sorteventid"" style=""width: 100px; height: 25px;padding-right: 30px;"">EventID</span>
        <span id=""sorteventtotal"" style=""width: 100px; height: 25px; padding-right: 20px;"">Total</span>

    </div>
    <div id=""lsteventlogalertslist"">
      
       <table class=""selecttable sortable"" id=""tbleventlogalert"">
                          <colgroup>
                        <col width=""16""/>
                        <col width=""250""/>
                        <col width=""50""/>
                        
                        <col width=""50""/>
                    </colgroup>
           <thead>
 
                    <tr>
                        <th></th>
                        <th style=""text-align: left;"">Event</th>
                        <th>EventID</th>
                        <th>Total</th>
                          <th>SourcenameID</th>
                    </tr>

            </thead>
                <tbody>
                    
    ");
        // Writes one table row per row of Result. The title holds the source name and the id holds
        // the event code, which the click handler reads back, and the last, dummy-classed cell
        // holds SourcenameID for the same handler.
        foreach (DataRow row in Result.Rows)
        {
            writer.Write("\r\n    \r\n        <tr title=\"");
            writer.Write(HttpUtility.HtmlEncode(row["Sourcename"]));
            writer.Write("\" id=\"");
            writer.Write(HttpUtility.HtmlEncode(row["Eventcode"]));
            writer.Write("\">\r\n            <td><img src=\"../../images/");
            // The icon file name comes from LS.General.getEventIcon for the row's Eventtype and is
            // joined to a relative images path.
            writer.Write(LS.General.getEventIcon(row["Eventtype"]));
            writer.Write("\" /></td>\r\n            <td>");
            writer.Write(HttpUtility.HtmlEncode(row["Sourcename"]));
            writer.Write("</td>\r\n            <td>");
            writer.Write(HttpUtility.HtmlEncode(row["Eventcode"]));
            writer.Write("</td>\r\n            <td style=\"text-align:right\">");
            writer.Write(row["total"]);
            writer.Write("</td>\r\n              <td class=\"dummy\">");
            writer.Write(row["SourcenameID"]);
            writer.Write("</td>\r\n        </tr>\r\n  ");
        }
        writer.Write("\r\n         </tbody>\r\n            </table>\r\n            \r\n    </div>\r\n    \r\n   \r\n    \r\n    \r\n  ");
    }

    /// <summary>
    /// The script relabels the last dialog button OK, hides the first one and registers
    /// tblAlertDetails in window.tables. It binds Addfilter to POST an empty body to
    /// addneweventfilter and add the JSON reply as a table row. When a row's Compare select changes
    /// to 3, the fourth cell becomes an event type dropdown; any other value makes it an editable
    /// cell again.
    /// </summary>
    private void RenderAlertDetails(HtmlTextWriter writer)
    {
        writer.Write(@"  
    
    <script type=""text/javascript"">
        

        $(document).ready(function () {
            //remove cancel button
            $("".ui-dialog-buttonset button:last-child span"").html(""OK"");
            $("".ui-dialog-buttonset button:first-child"").hide();
            
            



            window.tables[""tblAlertDetails""] = MakeConfigtablesArray(""#tblAlertDetails"", ""Emailactions.aspx"")[""tblAlertDetails""];
            $(""#Addfilter"").off(""click"");
            $(""#Addfilter"").on(""click"", function (event) {
                event.preventDefault();
                var src = this.href;
                var title = this.title;
                var tableid = this.rel;
                //Add to table

                //Save new ROW with POST
                $.post(""");
        writer.Write(LS.General.PathPrefix());
        writer.Write("Configuration/Emailalerts/Emailactions.aspx?action=addneweventfilter&alertid=");
        // AlertID is parsed as an int, so a missing or non-numeric AlertID throws while the script
        // is half written. For AlertID=42 the post goes to the page with
        // action=addneweventfilter&alertid=42.
        writer.Write(HttpUtility.HtmlEncode(int.Parse(Request["AlertID"])));
        // After a new row is added, every delete icon in the table has its src reset to the
        // prefixed delete16.png path.
        writer.Write(@""","""", function(data) {
                    //add to gui
                    AddtoTable(window.tables[""tblAlertDetails""], $.parseJSON(data), function () {
                        $('#tblAlertDetails .table-action-deletelink img').attr('src', '");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/delete16.png');
                    });
                });
                
            });
            

            //if select eventype -> change textbox by dropdown

            $(document).on(""change"", ""#tblAlertDetails select[title='Compare']"", function(event) {
                event.preventDefault();
                
                var td = $(this).closest(""tr"").find(""td:nth-child(4)"");
                

                if(this.value != 3) {
                    td.html("""");
                    MakeEditable(td, ""Emailactions.aspx"");
                    return;
                }
                //change txtbx -> sel
                
                var sel = ""<select name=\""filter\"" title=\""filter\"" class=\""filter\"" style=\""width:135px;\"">"" +
                    ""<option value=\""1\"">Error</option>"" +
                    ""<option value=\""2\"">Warning</option>"" +
                    ""<option value=\""3\"">Information</option>"" +
                    ""<option value=\""4\"">FailureAudit</option>"" +
                    ""<option value=\""5\"">SuccessAudit</option>"" +
                    ""</select>"";
                
                //remove editable
                td.unbind(""click"");
                //append
                td.html(sel);
            });
        });
    </script>
       
       <style type=""text/css"">
           
           
          A:link {
               color: #0084B4;
               text-decoration: none;
           }
           
           #tblAlertDetails td:nth-child(4) 
           {
               background-color: var(--surface-overlay);
               border: 1px solid grey;
               min-width: 100px;
               text-wrap: none;
               white-space: nowrap;
               
           }
           #tblAlertDetails td:nth-child(4):hover 
           {
               cursor: text;
           }
           
           
       </style>
       <a rel=""tblAlertDetails"" id=""Addfilter"" title=""add Filter"" href=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write("configuration/Emailalerts/Emailactions.aspx?action=addFilter&AlertID=");
        // This link takes the page's AlertID member rather than the query string, passed through
        // ToString and int.Parse, so its text must be an integer.
        writer.Write(HttpUtility.HtmlEncode(int.Parse(AlertID.ToString())));
        writer.Write("\" class=\"btn\"><img src=\"");
        writer.Write(LS.General.PathPrefix());
        writer.Write("images/plus.png\" width=\"11\" height=\"11\" style=\"padding-top:2px\"/>&nbsp;Add Filter</a>\r\n     \r\n     <br class=\"clear\"/> <br/>\r\n     ");
        // The alert details list renders last. Its layout Literal closes the table after the bound
        // rows and the template row.
        lstAlertDetails.RenderControl(writer);
        writer.Write("\r\n    \r\n    <br class=\"clear\"/> <br />\r\n\r\n");
    }

    private void RenderTimeSchedules(HtmlTextWriter writer)
    {
        // A server-side DataTable loads rows from gettimeschedules and passes on this request's
        // reportquery. The selection lives in the hidden tempSelectedTimeSchedules input as JSON
        // that maps each row id to its second cell's HTML. Each redraw re-checks the rows in that
        // map, initialisation also adds rows whose .chksoft box is already checked, and a row
        // click toggles its class, checkbox and map entry. The info callback shows the total in
        // the dialog title, and each .colsearch box filters the column at its own index.
        writer.Write(@"
    <script type=""text/javascript"">

        var table = $('#addTimeScheduletable').dataTable({
            ""bSortCellsTop"": true,
            ""bProcessing"": true,
            ""bServerSide"": true,
            ""sAjaxSource"": ""Emailactions.aspx?action=gettimeschedules&reportquery=");
        // The reportquery value is HTML-encoded as it is placed into the script string.
        writer.Write(HttpUtility.HtmlEncode(Request["reportquery"]));
        writer.Write(@""",
            ""bScrollInfinite"": true,
            ""bScrollCollapse"": true,
            ""width"": 720,
            ""bAutoWidth"": false, //speed boost
            ""bDeferRender"": true, //speed boost
            ""sScrollY"": $(""#tblTimeSchedulewrap"").height() - 55,
            ""iDisplayLength"": 80,
            ""fnDrawCallback"": function (oSettings) {
                var addTimeScheduleTable = $(""#addTimeScheduletable"");
                var selectedTimeSchedulesStr = $(""#tempSelectedTimeSchedules"").val();
                var selectedTimeSchedules = selectedTimeSchedulesStr != """" ? JSON.parse(selectedTimeSchedulesStr) : new Object();
                if (Object.keys(selectedTimeSchedules).length != 0) {
                    $.each(Object.keys(selectedTimeSchedules), function () {
                        var TimeScheduleRow = addTimeScheduleTable.find(""#"" + this);
                        TimeScheduleRow.children().first().find(""input"").prop(""checked"", true);
                        TimeScheduleRow.addClass(""selectedrow"");
                    });
                }
            },
            ""fnInfoCallback"": function (oSettings, iStart, iEnd, iMax, iTotal, sPre) {
                window.itotal = iTotal;
                $(""#ui-dialog-title-DialogLoader"").html(""Add Time Schedules ("" + iTotal + "")"");

                return ""Results: "" + iTotal;
            },
            ""fnInitComplete"": function (oSettings, json) {
                $(""#search_1"").focus();
                var selectedTimeSchedulesStr = $(""#tempSelectedTimeSchedules"").val();
                var selectedTimeSchedules = selectedTimeSchedulesStr != """" ? JSON.parse(selectedTimeSchedulesStr) : new Object();
                var addTimeScheduletable = $(""#addTimeScheduletable"");
                if (Object.keys(selectedTimeSchedules).length != 0) {
                    $.each(Object.keys(selectedTimeSchedules), function () {
                        var TimeScheduleRow = addTimeScheduletable.find(""#"" + this);
                        TimeScheduleRow.children().first().find(""input"").prop(""checked"", true);
                        TimeScheduleRow.addClass(""selectedrow"");
                    });
                }
                
                $.each($(addTimeScheduletable).find('.chksoft'), function() {
                    if ($(this).prop('checked')) {
                        $(this).closest('tr').addClass(""selectedrow"");
                        selectedTimeSchedules[$(this).closest('tr').attr(""id"")] = $(this).closest('tr').find(""td:nth-child(2)"").html();
 
                    }
                });

                $(""#tempSelectedTimeSchedules"").val(JSON.stringify(selectedTimeSchedules));
                $(document).off(""click"", ""#addTimeScheduletable.selecttable tbody tr"");
                $(document).on(""click"", ""#addTimeScheduletable.selecttable tbody tr"", function (event) {
                    if ($(this).children("":first"").hasClass(""dataTables_empty"")) return false;
                    var clickedid = $(this).attr(""id"");
                    if (!$(this).hasClass(""selectedrow"")) {
                        var clickedname = $(this).find(""td:nth-child(2)"").html();
                        $(this).addClass(""selectedrow"");
                        $(this).find('.chksoft').prop('checked', true);
                        selectedTimeSchedules[clickedid] = clickedname;
                    }
                    else {
                        $(this).removeClass(""selectedrow"");
                        $(this).find('.chksoft').prop('checked', false);
                        delete selectedTimeSchedules[clickedid];
                    }
                    var assetHidden = $(""#tempSelectedTimeSchedules"");
                    assetHidden.val(JSON.stringify(selectedTimeSchedules));
                });
            },
            ""aoColumns"": [
                { ""sWidth"": ""20px"" },
                { ""sWidth"": ""300px"" }
            ]
        });

        $("".colsearch"").on(""keyup"", function (parameters) {
            table.fnFilter(this.value, $(this).parent().index());
        });

        $(""#addTimeScheduletable, dataTables_scrollBody"").css('max-height', '315px');

        $("".ui-dialog-buttonpane"").prepend('<div style=""position:absolute; bottom:18px; ""> <a id=""addschedule"" rel=""scheduleTbl"" class=""AddForm btn"" title=""");
        // The button's title is the return value of LS.Tr.Do for the text Add Event, and its link
        // and icon paths use the path prefix.
        writer.Write(LS.Tr.Do("Add Event"));
        writer.Write("\" href=\"");
        writer.Write(LS.General.PathPrefix());
        writer.Write("deployment/deploymentSchedules.aspx\"> <img class=\"icon\" src=\"");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/evinformation.png"" /> &nbsp; Adjust schedules </a></div>');
        $('.dataTables_scrollBody').height('100%');


    </script>
  <style type=""text/css"">
      
      .dataTables_filter {
          display: none;
      }
      
      #DialogLoader {
          padding: 0px;
        
      }
      #addTimeScheduletable td {
          overflow: hidden;
          white-space: nowrap;
          text-overflow: ellipsis;
      }
      #addTimeScheduletable {
          table-layout: fixed;
          overflow-x: hidden !important;
      }
      .alignRight {
           text-align: right;
      }
      .focusedElement:focus {
          outline: none;
      }
      #addTimeScheduletable .dataTables_scrollBody {
        overflow-x:hidden !important;
        
      }
  </style>
  ");
        // Form1 is written after the script, so the table and hidden input it holds come after the
        // code that looks them up.
        Form1.RenderControl(writer);
        writer.Write("\r\n");
    }
}
