// WR-5: the news feed reading of the widget actions (Widgets/widgetactions.aspx, WR-4's page): the RSS widget asks it
// for its feed (action=readRSSFeed&url=) and the news widget reads its feed through ReadRssFeedCore while it renders.
// A feed is an RSS 2.0 or Atom document at an http(s) or file URL, or at a path of the site (~/...); the answer is
// JSON {Title, Items: [{Title, Url, Description, PublishDate}], Error, Emsg}, as the widgets' scripts read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Hosting;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace LS.Widgets
{
    public static partial class WidgetActions
    {
        public static string ReadRssFeedCore(string url)
        {
            XDocument doc;
            using (var stream = OpenFeed(url))
                doc = XDocument.Load(stream);
            var root = doc.Root ?? throw new InvalidDataException("The feed is empty.");
            XNamespace atom = "http://www.w3.org/2005/Atom";
            string title;
            List<object> items;
            if (root.Name == atom + "feed")
            {
                title = (string)root.Element(atom + "title") ?? "";
                items = root.Elements(atom + "entry").Select(e => (object)new
                {
                    Title = (string)e.Element(atom + "title") ?? "",
                    Url = (string)e.Elements(atom + "link").Select(l => l.Attribute("href")).FirstOrDefault() ?? "",
                    Description = (string)e.Element(atom + "summary") ?? (string)e.Element(atom + "content") ?? "",
                    PublishDate = FeedDate((string)e.Element(atom + "published") ?? (string)e.Element(atom + "updated")),
                }).ToList();
            }
            else
            {
                var channel = root.Element("channel") ?? throw new InvalidDataException("The document is no RSS or Atom feed.");
                title = (string)channel.Element("title") ?? "";
                items = (channel.Elements("item").Any() ? channel.Elements("item") : root.Elements("item")).Select(e => (object)new
                {
                    Title = (string)e.Element("title") ?? "",
                    Url = (string)e.Element("link") ?? "",
                    Description = (string)e.Element("description") ?? "",
                    PublishDate = FeedDate((string)e.Element("pubDate")),
                }).ToList();
            }
            return JsonConvert.SerializeObject(new { Title = title, Items = items, Error = false, Emsg = "" });
        }

        /// <summary>The readRSSFeed action: the feed at the request's url as JSON, or its error (Error, Emsg) with no items.</summary>
        public static void ReadRssFeed(HttpContext context)
        {
            string json;
            try { json = ReadRssFeedCore(context.Request["url"] ?? ""); }
            catch (Exception ex) { json = JsonConvert.SerializeObject(new { Title = "", Items = new object[0], Error = true, Emsg = ex.Message }); }
            context.Response.Write(json);
        }

        private static Stream OpenFeed(string url)
        {
            if (url.StartsWith("~/", StringComparison.Ordinal))
                return File.OpenRead(HostingEnvironment.MapPath(url));
            var request = WebRequest.Create(new Uri(url));
            request.Timeout = 15000;
            var response = request.GetResponse();
            return response.GetResponseStream();
        }

        private static string FeedDate(string value) =>
            DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date)
                ? date.ToString(User.Current().DateTimeFormat) : value ?? "";
    }
}
