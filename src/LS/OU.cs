// One organizational unit (or container) of an Active Directory domain in the OU overview widgets: its name, the users
// in it ("enabled/total"), its distinguished name and its depth below the domain. Children are keyed by the unit itself;
// two units of one parent are the same when their names are.
using System;
using System.Collections.Specialized;

namespace LS
{
    public class OU
    {
        public string Displayname { get; set; } = "";
        public string Total { get; set; } = "";
        public string Fullpath { get; set; } = "";
        public int Level { get; set; }
        public string Domain { get; set; } = "";
        public OrderedDictionary Children { get; } = new OrderedDictionary();

        public override bool Equals(object obj) => obj is OU other && string.Equals(Displayname, other.Displayname, StringComparison.OrdinalIgnoreCase);
        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Displayname ?? "");
    }
}
