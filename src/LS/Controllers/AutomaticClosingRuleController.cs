// The helpdesk's automatic closing rules (htblautomaticclose) with the ticket types and states each applies to
// (htblautomaticclosetickettypes, htblautomaticcloseticketstates): rule id → rule.
using System;
using System.Collections.Generic;
using System.Data;
using LS.Models.Helpdesk;

namespace LS.Controllers
{
    public static class AutomaticClosingRuleController
    {
        public static Dictionary<int, AutomaticClosingRule> GetClonedCachedAutomaticClosingRules()
        {
            var rules = new Dictionary<int, AutomaticClosingRule>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT autocloseid, name, time1, day1, mail1, time2, day2, mail2, time3, day3 FROM htblautomaticclose ORDER BY autocloseid").Rows)
                rules[Convert.ToInt32(r["autocloseid"])] = new AutomaticClosingRule
                {
                    RuleID = Convert.ToInt32(r["autocloseid"]), Name = r["name"].ToString(),
                    Time1 = Convert.ToInt32(r["time1"]), Day1 = Convert.ToBoolean(r["day1"]), Mail1 = Convert.ToBoolean(r["mail1"]),
                    Time2 = Convert.ToInt32(r["time2"]), Day2 = Convert.ToBoolean(r["day2"]), Mail2 = Convert.ToBoolean(r["mail2"]),
                    Time3 = Convert.ToInt32(r["time3"]), Day3 = Convert.ToBoolean(r["day3"]),
                };
            foreach (DataRow r in DB.ExecuteDataset("SELECT autocloseid, tickettypeid FROM htblautomaticclosetickettypes").Rows)
                if (rules.TryGetValue(Convert.ToInt32(r["autocloseid"]), out var rule)) rule.TicketTypeIDs.Add(Convert.ToInt32(r["tickettypeid"]));
            foreach (DataRow r in DB.ExecuteDataset("SELECT autocloseid, ticketstateid FROM htblautomaticcloseticketstates").Rows)
                if (rules.TryGetValue(Convert.ToInt32(r["autocloseid"]), out var rule)) rule.TicketStateIDs.Add(Convert.ToInt32(r["ticketstateid"]));
            return rules;
        }
    }
}
