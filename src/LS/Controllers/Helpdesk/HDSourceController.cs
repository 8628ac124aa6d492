// Ticket sources (htblsource): source id → source.
using System;
using System.Collections.Generic;
using System.Data;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class HDSourceController
    {
        public static Dictionary<int, HDSource> GetClonedCachedSources()
        {
            var sources = new Dictionary<int, HDSource>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT sourceid, name, icon, description FROM htblsource ORDER BY sourceid").Rows)
                sources[Convert.ToInt32(r["sourceid"])] = new HDSource { SourceID = Convert.ToInt32(r["sourceid"]), Name = r["name"].ToString(), Icon = r["icon"].ToString(), Description = r["description"] as string ?? "" };
            return sources;
        }
    }
}
