/*
 * Builds three popup forms that post as multipart data: one for picking a knowledge base article,
 * one for editing a note, and one named frmedittickclient. Each builder stores the new HtmlForm in
 * its page field, sets its ID and attributes, and registers a render delegate. On render, that
 * delegate writes the form's inner markup straight to the HtmlTextWriter. The article picker
 * shares category IDs between its two loops through a local list, so the dropdown and the article
 * lists always cover the same categories in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP
{
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler
    {
        #region Select knowledge Base Article

        /// <summary>
        /// Creates the article picker form, fixes its width at 550px, and hands body rendering to
        /// __Renderselectknowledgefrm.
        /// </summary>
        private HtmlForm __BuildControlselectknowledgefrm()
        {
            this.selectknowledgefrm = new HtmlForm();
            this.selectknowledgefrm.ID = "selectknowledgefrm";
            this.selectknowledgefrm.Method = "post";
            this.selectknowledgefrm.Attributes.Add("class", "frmConfigPopup");
            this.selectknowledgefrm.Enctype = "multipart/form-data";
            this.selectknowledgefrm.Attributes.Add("style", "width: 550px;");
            this.selectknowledgefrm.SetRenderMethodDelegate(new RenderMethod(this.__Renderselectknowledgefrm));
            return this.selectknowledgefrm;
        }

        /// <summary>
        /// Writes a category dropdown and a search box, then one list of articles per category in
        /// the dropdown; only the first list starts visible, and the hidden kbid field starts at 0.
        /// </summary>
        private void __Renderselectknowledgefrm(HtmlTextWriter __w, Control parameterContainer)
        {
            // Records which categories reached the dropdown, in order, so the article lists below
            // use the same set and order.
            var usedKbCategoryIDs = new List<int>();
            __w.Write("\r\n<table>\r\n    ");
            __w.Write("\r\n    <tr>\r\n        <td><label>");
            __w.Write(LS.Tr.Do("Category", LS.Tr.TranslationEncoding.Html, new object[0]));
            __w.Write(":</label></td>\r\n        <td>\r\n            <select id=\"selectkbcat\">\r\n                ");
            foreach (var article in LS.Controllers.Helpdesk.KBCategoryController.GetClonedCachedKbCategories())
            {
                // A category is listed only when the user has access and its article count is
                // above zero; for example, an accessible category with a count of 0 is skipped in
                // both places.
                if (article.Value.UserAccess && article.Value.ArticleCount > 0)
                {
                    usedKbCategoryIDs.Add(article.Key);
                    __w.Write("\r\n                    <option value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(article.Key));
                    __w.Write("\" style=\"color: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(article.Value.Color));
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(article.Value.Name));
                    __w.Write("</option>\r\n                ");
                }
            }

            __w.Write("\r\n\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td><label>");
            __w.Write(LS.Tr.Do("Search", LS.Tr.TranslationEncoding.Html, new object[0]));
            __w.Write(":</label></td>\r\n        <td><input id=\"kbfilter\" type=\"text\" style=\"width: 252px; margin-bottom: 7px; float: left;\" /></td>\r\n    </tr>\r\n</table>\r\n<br />\r\n<div style=\"max-height: 350px; overflow-x: hidden; overflow-y: auto;\" id=\"allcatslist\">\r\n    ");
            // Fetched once here and filtered per category below, rather than fetched inside the
            // loop.
            var allArticles = LS.Controllers.Helpdesk.KBArticleController.GetClonedCachedArticles();
            foreach (var i in usedKbCategoryIDs)
            {
                // Rescans every article for each category, so the work grows with categories times
                // articles.
                var currentKbArticles = allArticles.AsEnumerable().Where(row => row.Value.Category.KBCatergoryID == i).ToDictionary(row => row.Key, row => row.Value);

                __w.Write("\r\n        <ul style=\"float: left; width: 90%; max-width: 500px; ");
                // Hides every list except the first category's. An empty category list never
                // reaches this index, because the loop body does not run.
                if (i != usedKbCategoryIDs[0])
                {
                    __w.Write("display: none;");
                }

                // data-catlistid carries the same ID as the matching dropdown option value.
                __w.Write("\" data-catlistid=\"");
                __w.Write(i);
                __w.Write("\">\r\n            ");
                foreach (var row in currentKbArticles)
                {
                    __w.Write("\r\n                <li data-kbid=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row.Key));
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row.Value.Name));
                    __w.Write("</li>\r\n            ");
                }

                __w.Write("\r\n        </ul>\r\n    ");
            }

            __w.Write("\r\n</div>\r\n\r\n<input type=\"hidden\" name=\"kbid\" id=\"kbid\" value=\"0\" />\r\n");
        }

        #endregion

        #region Edit Note

        /// <summary>
        /// Creates the note editing form with the shared popup class and hands body rendering to
        /// __Rendereditnotefrm.
        /// </summary>
        private HtmlForm __BuildControleditnotefrm()
        {
            this.editnotefrm = new HtmlForm();
            this.editnotefrm.ID = "editnotefrm";
            this.editnotefrm.Method = "post";
            this.editnotefrm.Attributes.Add("class", "frmConfigPopup");
            this.editnotefrm.Enctype = "multipart/form-data";
            this.editnotefrm.SetRenderMethodDelegate(new RenderMethod(this.__Rendereditnotefrm));
            return this.editnotefrm;
        }

        /// <summary>
        /// Writes a textarea prefilled with strdata, an empty textEncoded hidden field, and a
        /// hidden id field copied from the request.
        /// </summary>
        private void __Rendereditnotefrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n<table>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"text\">\r\n                ");
            __w.Write(LS.Tr.Do("Text", LS.Tr.TranslationEncoding.Html, new object[0]));
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <textarea id=\"text\" data-testid=\"input-text\" name=\"text\" cols=\"110\" rows=\"10\" data-encode=\"1\">");
            // Encoding strdata keeps stored text from closing the textarea or adding markup.
            __w.Write(System.Web.HttpUtility.HtmlEncode(strdata));
            __w.Write("</textarea>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<input type=\"hidden\" id=\"textEncoded\" name=\"textEncoded\" />\r\n<input type=\"hidden\" id=\"id\" name=\"id\" value=\"");
            // The request's id is HTML-encoded before it is echoed into the attribute; an absent
            // id leaves the value empty.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
            __w.Write("\" />\r\n");
        }

        #endregion

        #region Edit Ticket Client
        /// <summary>
        /// Builds frmedittickclient the same way as the other popups, with its body drawn by
        /// __Renderfrmedittickclient.
        /// </summary>
        private HtmlForm __BuildControlfrmedittickclient()
        {
            this.frmedittickclient = new HtmlForm();
            this.frmedittickclient.ID = "frmedittickclient";
            this.frmedittickclient.Method = "post";
            this.frmedittickclient.Enctype = "multipart/form-data";
            this.frmedittickclient.Attributes.Add("class", "frmConfigPopup");
            this.frmedittickclient.SetRenderMethodDelegate(new RenderMethod(this.__Renderfrmedittickclient));
            return this.frmedittickclient;
        }
        #endregion

    }
}
