/*
 * Builds a directory group as an ADObject. The constructor records the managedBy value as Manager
 * and adds the primary members from GetPrimaryMembers to Children. The overrides supply the group
 * field map, the attribute name set and the tblADGroups table name.
 */
namespace PrineMex.AD
{
    using System.Collections.Generic;
    using System.DirectoryServices;
    using PrineMex.Logging;

    [System.CLSCompliant(false)]
    public class AdGroup : ADObject
    {
        /// <summary>
        /// Only three attributes map to group columns, and only description and name carry a cap
        /// (500), which AdField.Trim applies.
        /// </summary>
        private static readonly List<AdField> Dict = new List<AdField>
        {
            new AdField("groupType", "GroupType"),
            new AdField("description", "Description", 500),
            new AdField("name", "Name", 500)
        };

        public AdGroup(DirectoryEntry directoryEntry, string domain) : base(directoryEntry, domain)
        {
            // Manager holds the managedBy value as text, or empty text when the attribute is
            // absent.
            Manager = directoryEntry.Properties.Contains("managedBy") ? directoryEntry.Properties["managedBy"].Value.ToString() : string.Empty;
            List<string> members = new List<string>(this.GetPrimaryMembers(directoryEntry));
            this.Children.AddRange(members);
        }

        /// <summary>
        /// A new set is created each time the property is read.
        /// </summary>
        protected override HashSet<string> PropertiesToLoad => new HashSet<string>(new[]
        {
            "domain",
            "enabled",
            "distinguishedName",
            "sAMAccountName",
            "mail",
            "OU",
            "displayName",
            "name",
            "description",
            "telephoneNumber",
            "facsimileTelephoneNumber",
            "mobile",
            "streetAddress",
            "l",
            "co",
            "groupType",
            "department",
            "company"
        });

        public override string SubtypeTableName => "tblADGroups";

        protected override List<AdField> SubtypeDict => Dict;

        public override string ToString()
        {
            return "ADGroup: " + SAMAccountName;
        }
    }
}
