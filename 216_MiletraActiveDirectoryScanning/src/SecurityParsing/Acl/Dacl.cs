/*
 * Limits an ACL to ACE types whose names start with ACCESS and adds reordering of the list into a
 * fixed category order. ToBinary and ToSddl hide the base versions with new and, by default,
 * reorder Aces in place, so calling them changes the list. Through an Acl-typed reference the base
 * versions run instead, and no reordering happens.
 */
using Miletra.ActiveDirectoryScanning.SecurityParsing.Ace;
using Miletra.ActiveDirectoryScanning.SecurityParsing.Ace.Objects;
using Miletra.ActiveDirectoryScanning.SecurityParsing.Ace.Permissions;
using System.Collections.Generic;
using System.Linq;

namespace Miletra.ActiveDirectoryScanning.SecurityParsing.Acl
{
    public class Dacl : Acl
    {
        public const string AllowedType = "ACCESS";


        public Dacl(byte[] acl = null) : base(acl) { }


        public override char SddlChar => 'D';


        public bool IsCanonical()
        {
            // True when the current order already equals the reordered one; SequenceEqual compares
            // the ACEs with their own Equals.
            return Aces.SequenceEqual(OrderAcesCanonically());
        }

        public Dacl Canonicalize()
        {
            // Assigns a new list, so code holding the previous Aces list still sees the old order.
            Aces = OrderAcesCanonically().ToList();

            return this;
        }

        public new byte[] ToBinary(bool canonicalize = true)
        {
            if (canonicalize)
            {
                Canonicalize();
            }

            return base.ToBinary();
        }

        public new string ToSddl(bool canonicalize = true)
        {
            if (canonicalize)
            {
                Canonicalize();
            }

            return base.ToSddl();
        }


        protected override string GetAllowedAceType()
        {
            return AllowedType;
        }

        /// <summary>
        /// Sorts into five buckets and keeps the relative order within each. Inherited ACEs always
        /// go last, whatever their type. Non-inherited ACEs follow the order deny-object, deny,
        /// object, then all remaining ones, which collect in accessDeniedObjectAces.
        /// </summary>
        protected List<Ace.Ace> OrderAcesCanonically()
        {
            List<Ace.Ace> accessDeniedObjectAces = [];
            List<Ace.Ace> accessDeniedAces = [];
            List<Ace.Ace> deniedObjectAces = [];
            List<Ace.Ace> objectAces = [];
            List<Ace.Ace> normalAces = [];

            foreach (var ace in Aces)
            {
                var deny = ace.IsDenyAce();
                var obj = ace.IsObjectAce();

                if (ace.Flags.Has(AceFlags.KnownFlags["INHERITED"])) {
                    normalAces.Add(ace);
                }
                else if (deny && obj)
                {
                    deniedObjectAces.Add(ace);
                }
                else if (deny)
                {
                    accessDeniedAces.Add(ace);
                }
                else if (obj)
                {
                    objectAces.Add(ace);
                }
                else
                {
                    accessDeniedObjectAces.Add(ace);
                }
            }

            return [.. deniedObjectAces, .. accessDeniedAces, .. objectAces, .. accessDeniedObjectAces, .. normalAces];
        }
    }
}
