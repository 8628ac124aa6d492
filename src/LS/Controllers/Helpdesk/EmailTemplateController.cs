// Helpdesk e-mail templates (htblemailtemplates): template id → template.
using System;
using System.Collections.Generic;
using System.Data;
using LS.Enums;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class EmailTemplateController
    {
        public static Dictionary<int, EmailTemplate> GetClonedCachedEmailTemplates()
        {
            var templates = new Dictionary<int, EmailTemplate>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT templateid, templatetype, enabled, name, replytype, addnotehistory FROM htblemailtemplates ORDER BY templateid").Rows)
                templates[Convert.ToInt32(r["templateid"])] = new EmailTemplate
                {
                    TemplateID = Convert.ToInt32(r["templateid"]), TemplateType = Convert.ToInt32(r["templatetype"]), Enabled = Convert.ToBoolean(r["enabled"]),
                    Name = r["name"].ToString(), ReplyType = (ReplyType)Convert.ToInt32(r["replytype"]), AddNoteHistory = Convert.ToBoolean(r["addnotehistory"]),
                };
            // the states, types and priorities each template is sent for (WR-8, helpdesk e-mail page)
            void Link(string table, string column, Func<EmailTemplate, List<int>> list)
            {
                foreach (DataRow r in DB.ExecuteDataset("SELECT templateid, " + column + " FROM " + table).Rows)
                    if (templates.TryGetValue(Convert.ToInt32(r["templateid"]), out var t)) list(t).Add(Convert.ToInt32(r[column]));
            }
            Link("htblemailtemplatesticketstates", "ticketstateid", t => t.TicketStateIDs);
            Link("htblemailtemplatestickettypes", "tickettypeid", t => t.TicketTypeIDs);
            Link("htblemailtemplatespriorities", "priority", t => t.PriorityIDs);
            return templates;
        }
    }
}
