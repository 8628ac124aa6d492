// Categories of ticket text templates (htbltemplatecategories): category id → category.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class TemplateCategoryController
    {
        public static Dictionary<int, TemplateCategory> GetClonedCachedTemplateCategories() =>
            DB.ExecuteDataset("SELECT categoryid, name FROM htbltemplatecategories ORDER BY name").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["categoryid"]), r => new TemplateCategory { TemplateCatergoryID = Convert.ToInt32(r["categoryid"]), Name = r["name"].ToString() });
    }
}
