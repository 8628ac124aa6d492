// Helpdesk e-mail templates (htblemailtemplates): template id → template.
using System;
using System.Collections.Generic;
using System.Data;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class EmailTemplateController
    {
        public static Dictionary<int, EmailTemplate> GetClonedCachedEmailTemplates()
        {
            var templates = new Dictionary<int, EmailTemplate>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT templateid, templatetype, enabled FROM htblemailtemplates ORDER BY templateid").Rows)
                templates[Convert.ToInt32(r["templateid"])] = new EmailTemplate
                    { TemplateID = Convert.ToInt32(r["templateid"]), TemplateType = Convert.ToInt32(r["templatetype"]), Enabled = Convert.ToBoolean(r["enabled"]) };
            return templates;
        }
    }
}
