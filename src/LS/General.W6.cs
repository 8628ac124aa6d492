// Dashboard widgets (W6): the OU trees of the user and computer OU overview widgets.
using System.Collections;
using System.Text;
using System.Web;

namespace LS
{
    public static partial class General
    {
        public static string MakeTextok(object text) => MakeTextok(text == null ? null : text.ToString());

        /// <summary>Appends the units below <paramref name="root"/> to <paramref name="html"/> as nested blocks: a unit with
        /// units below it gets an expander, each links to the report of the users in it and shows "enabled/total".</summary>
        public static void GenerateUserOU(OU root, ref string html)
        {
            var sb = new StringBuilder(html ?? "");
            foreach (DictionaryEntry child in root.Children) AppendOU(sb, (OU)child.Value, "web50usersinou");
            html = sb.ToString();
        }

        /// <summary>GenerateUserOU for the computer OU overview widget: each unit links to the report of the computers in it.</summary>
        public static void GenerateComputerOU(OU root, ref string html)
        {
            var sb = new StringBuilder(html ?? "");
            foreach (DictionaryEntry child in root.Children) AppendOU(sb, (OU)child.Value, "web50compsinou");
            html = sb.ToString();
        }

        private static void AppendOU(StringBuilder sb, OU ou, string report)
        {
            sb.Append("<div style=\"padding-left: 10px;").Append(ou.Level > 1 ? " display: none;" : "").Append("\">");
            if (ou.Children.Count > 0)
                sb.Append("<img class=\"ouexpander\" data-collapsed=\"1\" src=\"").Append(PathPrefix()).Append("images/expand.gif\" width=\"9\" height=\"9\" /> ");
            sb.Append("<img src=\"").Append(PathPrefix()).Append("images/ar1.png\" width=\"10\" height=\"10\" /> ");
            if (ou.Fullpath.Length > 0)
                sb.Append("<a href=\"").Append(PathPrefix()).Append("Report/report.aspx?det=").Append(report).Append("&amp;title=")
                  .Append(HttpUtility.UrlEncode("Users in " + ou.Displayname)).Append("&amp;@ou=").Append(HttpUtility.UrlEncode(ou.Fullpath)).Append("\">")
                  .Append(HttpUtility.HtmlEncode(ou.Displayname)).Append("</a> <span class=\"lg\">(").Append(HttpUtility.HtmlEncode(ou.Total)).Append(")</span>");
            else
                sb.Append(HttpUtility.HtmlEncode(ou.Displayname));
            foreach (DictionaryEntry child in ou.Children) AppendOU(sb, (OU)child.Value, report);
            sb.Append("</div>");
        }
    }
}
