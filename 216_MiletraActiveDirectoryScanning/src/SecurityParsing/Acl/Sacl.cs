/*
 * Accepts only ACEs whose type names start with SYSTEM and reports S as its SDDL letter;
 * everything else comes from Acl.
 */
using Miletra.ActiveDirectoryScanning.SecurityParsing.Ace;


namespace Miletra.ActiveDirectoryScanning.SecurityParsing.Acl
{
    public class Sacl : Acl
    {
        public const string AllowedType = "SYSTEM";


        public Sacl(byte[] acl = null) : base(acl) { }


        public override char SddlChar => 'S';


        protected override string GetAllowedAceType()
        {
            return AllowedType;
        }
    }
}
