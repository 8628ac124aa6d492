using System;

namespace LS.Models.ActiveDirectory
{
    /// <summary>The account state of an Active Directory user (account and password dates and flags).</summary>
    public class AdUserAudit
    {
        public bool IsEnabled;
        public DateTime? ExpirationDate;
        public DateTime? LockoutDate;
        public DateTime? LastLogon;
        public DateTime? PasswordLastSet;
        public DateTime? PasswordExpirationDate;
        public DateTime? PasswordChangeableDate;
        public bool? PasswordNeverExpires;
        public bool? PasswordRequired;
        public bool? UserCannotChangePassword;
    }
}
