// Ticket text templates (htbltemplates) with their categories: template id → template.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class TemplateController
    {
        public static Dictionary<int, Template> GetCachedTemplates()
        {
            var categories = TemplateCategoryController.GetClonedCachedTemplateCategories();
            return DB.ExecuteDataset("SELECT templateid, name, text, categoryid FROM htbltemplates").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["templateid"]), r => new Template
                {
                    TemplateID = Convert.ToInt32(r["templateid"]), Name = r["name"].ToString(), Text = r["text"].ToString(),
                    Category = categories.TryGetValue(Convert.ToInt32(r["categoryid"]), out var c) ? c : new TemplateCategory(),
                });
        }
    }
}
