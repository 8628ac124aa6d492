// Page logic of the knowledge base (Knowledgebase/Default.aspx and KBArticle.aspx): the categories the user may read,
// and the articles of the view the query asks for: search results ("srch", text kept in Session["kbsrch"]), one
// category ("catid"), one article with its attachments ("kbid"), or the overview.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;

namespace LS.WS
{
    public static class HelpdeskKnowledgebase
    {
        public static void Load(object sender, EventArgs e, ref Dictionary<int, KBArticle> kbData, ref Dictionary<int, KBCategory> kbcategories,
            ref DataTable files, ref int maxkbarticles, ref DataRow hdlook)
        {
            var context = HttpContext.Current;
            var user = User.Current();
            var readable = KBCategoryController.GetUserKbCategories(user);
            context.Session[KBCategoryController.SessionKey] = readable;
            kbcategories = KBCategoryController.GetClonedCachedKbCategories().Where(c => readable.ContainsKey(c.Key)).ToDictionary(c => c.Key, c => c.Value);
            maxkbarticles = Convert.ToInt32(((DataTable)context.Application["hdsetup"]).Rows[0]["maxkbarticles"]);   // per category box before its "More" link
            Controllers.LanguageController.GetCachedLanguages();   // the page reads the languages from the cache (translate button)
            hdlook = ((DataTable)context.Application["hdlook"]).Rows[0];
            files = new DataTable();
            var request = context.Request;
            var visible = kbcategories;
            if (request["srch"] != null)
            {
                var text = HttpUtility.HtmlDecode(HttpUtility.UrlDecode(Convert.ToString(context.Session["kbsrch"]) ?? ""));
                kbData = Search(text).Where(a => visible.ContainsKey(a.Category.KBCatergoryID)).ToDictionary(a => a.KBArticleID);
            }
            else if (request["catid"] != null)
            {
                var catid = int.Parse(request["catid"]);
                kbData = KBArticleController.GetClonedCachedArticles().Values.Where(a => a.Category.KBCatergoryID == catid && visible.ContainsKey(catid)).ToDictionary(a => a.KBArticleID);
            }
            else if (request["kbid"] != null)
            {
                var article = KBArticleController.GetCachedArticle(int.Parse(request["kbid"]));
                if (article == null || !visible.ContainsKey(article.Category.KBCatergoryID)) { context.Response.Redirect(General.PathPrefix() + "Knowledgebase/Default.aspx"); return; }
                kbData = new Dictionary<int, KBArticle> { { article.KBArticleID, article } };
                files = KBArticleController.GetAttachments(article.KBArticleID);
            }
        }

        /// <summary>Article view page (KBArticle.aspx?kbid=): the article, when the user may read its category.</summary>
        public static void KBArticle(object sender, EventArgs e, ref Dictionary<int, KBArticle> kbData)
        {
            var context = HttpContext.Current;
            var article = int.TryParse(context.Request["kbid"], out var kbid) ? KBArticleController.GetCachedArticle(kbid) : null;
            if (article == null || !KBCategoryController.GetUserKbCategories(User.Current()).ContainsKey(article.Category.KBCatergoryID)) return;
            kbData[article.KBArticleID] = article;
        }

        /// <summary>Articles whose title or text holds the search text; the matches are marked in HighlightName/Highlight
        /// ("......" around a text excerpt), as the page draws them.</summary>
        public static List<KBArticle> Search(string text)
        {
            var found = new List<KBArticle>();
            if (string.IsNullOrWhiteSpace(text)) return found;
            foreach (var article in KBArticleController.GetClonedCachedArticles().Values)
            {
                var inName = article.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase);
                var plain = System.Text.RegularExpressions.Regex.Replace(article.Message, "<[^>]*>", "");
                var inMessage = plain.IndexOf(text, StringComparison.OrdinalIgnoreCase);
                if (inName < 0 && inMessage < 0) continue;
                article.HighlightName = inName < 0 ? "" : Mark(article.Name, inName, text.Length);
                if (inMessage >= 0)
                {
                    var start = Math.Max(0, inMessage - 40);
                    var excerpt = plain.Substring(start, Math.Min(plain.Length - start, text.Length + 80));
                    article.Highlight = "..." + Mark(excerpt, inMessage - start, text.Length) + "...";
                }
                found.Add(article);
            }
            return found;
        }

        private static string Mark(string s, int at, int length) => s.Substring(0, at) + "<span>" + s.Substring(at, length) + "</span>" + s.Substring(at + length);
    }
}
