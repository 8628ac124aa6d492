// Helpdesk news items (htblnews): news id → item, in the order the news page configuration gives them.
using System;
using System.Collections.Generic;
using System.Data;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class NewsController
    {
        public static Dictionary<int, News> GetClonedCachedNews()
        {
            var news = new Dictionary<int, News>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT newsid, title, enabled, type, text FROM htblnews ORDER BY sort, newsid").Rows)
                news[Convert.ToInt32(r["newsid"])] = new News { NewsID = Convert.ToInt32(r["newsid"]), Title = r["title"].ToString(), Enabled = Convert.ToBoolean(r["enabled"]), Type = Convert.ToInt32(r["type"]), Text = r["text"] as string ?? "" };
            return news;
        }
    }
}
