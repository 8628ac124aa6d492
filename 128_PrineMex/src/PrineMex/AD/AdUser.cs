/*
 * Builds one directory user as an ADObject and writes it into the user tables. The constructor
 * reads the manager and stops early when no primary group is found. Otherwise it fills AdValues in
 * order: defaults for optional keys, timestamps from a fresh directory search, the optional
 * objectSid string, a self-deny ACL check, password dates derived from extra parameters,
 * userAccountControl flags, extra mapped properties and last logon. Later steps read keys that
 * earlier ones wrote, so the order matters. WriteSubtype then stores the values, refreshes
 * unlocked columns in matching htblusers rows and afterwards may set email addresses.
 */
namespace PrineMex.AD
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.DirectoryServices;
    using System.Linq;
    using System.Security.AccessControl;
    using System.Security.Principal;

    using PrineMex.DL.Infrastructure;
    using PrineMex.IBL.DatabaseCache;
    using PrineMex.IBL.Repositories;
    using PrineMex.Utilities;
    using PrineMex.Domain.Enums;
    using PrineMex.Logging;
    using Miletra.FeatureToggles;

    [System.CLSCompliant(false)]
    public class AdUser : ADObject
    {
        /// <summary>
        /// Pairs each AD key with its SQL column and, where one is given, a length cap for
        /// AdField.Trim. Several keys, such as enabled, expirationdate, passwordneverexpires,
        /// maxpwdage and lastLogon, are values the constructor computes into AdValues rather than
        /// attributes copied as they stand.
        /// </summary>
        private static readonly List<AdField> Dict = new List<AdField>
        {
            new AdField("displayName", "Displayname", 450),
            new AdField("sAMAccountName", "username", 150),
            new AdField("domain", "userdomain", 150),
            new AdField("name", "name", 500),
            new AdField("givenName", "Firstname", 450),
            new AdField("sn", "Lastname", 450),
            new AdField("whenCreated", "whenCreated"),
            new AdField("whenChanged", "whenChanged"),
            new AdField("OU", "OU", 450),
            new AdField("description", "description", 500),
            new AdField("physicalDeliveryOfficeName", "Office", 500),
            new AdField("telephoneNumber", "Telephone", 50),
            new AdField("facsimileTelephoneNumber", "Fax", 50),
            new AdField("mobile", "Mobile", 50),
            new AdField("streetAddress", "Street", 500),
            new AdField("l", "City", 500),
            new AdField("c", "C", 32),
            new AdField("postalCode", "Zip", 32),
            new AdField("co", "Country", 300),
            new AdField("countryCode", "Countrycode", 50),
            new AdField("userPrincipalName", "UPN", 300),
            new AdField("title", "Title", 500),
            new AdField("division", "Division", 500),
            new AdField("department", "Department", 500),
            new AdField("company", "Company", 500),
            new AdField("mail", "Email", 300),
            new AdField("info", "Info", 500),
            new AdField("homePhone", "HomePhone", 50),
            new AdField("pager", "Pager", 50),
            new AdField("ipPhone", "IpPhone", 50),
            new AdField("wWWHomePage", "HomePage", 300),
            new AdField("postOfficeBox", "PostOfficeBox", 50),
            new AdField("st", "state", 300),
            new AdField("profilePath", "ProfilePath", 500),
            new AdField("scriptPath", "LogonScript", 500),
            new AdField("homeDirectory", "HomeDirectory", 500),
            new AdField("thumbnailPhoto", "Picture"),
            new AdField("employeeID", "EmployeeID", 50),
            new AdField("employeeNumber", "EmployeeNumber", 50),
            new AdField("employeeType", "EmployeeType", 50),
            new AdField("enabled", "Enabled"),
            new AdField("expirationdate", "AccountExpires"),
            new AdField("lockoutdate", "LockoutTime"),
            new AdField("passwordneverexpires", "PwdNeverExpires"),
            new AdField("pwdlastset", "PwdLastSet"),
            new AdField("usercannotchangepassword", "CannotChangePwd"),
            new AdField("passwordrequired", "PwdRequired"),
            new AdField("maxpwdage", "PwdExpires"),
            new AdField("minpwdage", "PwdChangeable"),
            new AdField("initials", "Initials", 50),
            new AdField("middleName", "MiddleName", 500),
            new AdField("lastLogon", "LastLogon"),
            new AdField("objectSid", "ObjectSid")
        };

        /// <summary>
        /// Relies on AdValues and Parents being set up by the base. extraParameters may be null,
        /// and each step that reads it checks for null first.
        /// </summary>
        public AdUser(
            DirectoryEntry directoryEntry,
            string domain,
            ITsysASServersCachedRow serverSettings,
            Dictionary<string, object> extraParameters = null) :
            base(directoryEntry, domain)
        {
            // Manager holds the manager attribute as text, or empty text when the attribute is
            // absent.
            this.Manager = directoryEntry.Properties.Contains("manager")
                               ? directoryEntry.Properties["manager"].Value.ToString()
                               : string.Empty;
            // When GetPrimaryGroup yields null, empty or whitespace, the constructor returns here.
            // No defaults, dates, flags, ACL result, extra properties or last logon are then added
            // for this user.
            string primaryGroup = this.GetPrimaryGroup(directoryEntry);
            if (string.IsNullOrWhiteSpace(primaryGroup))
            {
                return;
            }

            this.Parents.Add(primaryGroup);

            // Must run before the steps below, which index keys such as pwdlastset and
            // usercannotchangepassword directly instead of checking for them.
            this.EnsureOptionalListsAreInThere();

           Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Verbose, "Performing search on the user's directory entry.");
            SearchResult result;
            // FindOne on a searcher rooted at this entry. Its result supplies the timestamp
            // properties read below and is later handed to ScanLastLogon. CacheResults false turns
            // off client-side caching of the results.
            using (var searcher = new DirectorySearcher(directoryEntry) { CacheResults = false })
            {
                result = searcher.FindOne();
            }

            // With no result, the three date keys keep their DBNull defaults.
            if (result != null)
            {
                // The search properties use lower-case attribute names (accountexpires,
                // lockouttime), while the AdValues keys follow the names in Dict (expirationdate,
                // lockoutdate).
                this.AdValues["expirationdate"] = ToDateTimeOrDBNull(result.Properties, "accountexpires");
                this.AdValues["lockoutdate"] = ToDateTimeOrDBNull(result.Properties, "lockouttime");
                this.AdValues["pwdlastset"] = ToDateTimeOrDBNull(result.Properties, "pwdlastset");
            }

            Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Verbose, "Access rules lookup.");

            // ReSharper disable once PossibleNullReferenceException
            ActiveDirectorySecurity objSecurity = directoryEntry.ObjectSecurity;
            // Writes objectSid only when its feature toggle is on.
            GetAdtnUserInfo(directoryEntry);
            // Includes explicit and inherited rules, with identities resolved to NTAccount names,
            // because IsSelfCreatePaaDeny compares them as text.
            AuthorizationRuleCollection acl = objSecurity.GetAccessRules(true, true, typeof(NTAccount));

            // Must follow EnsureOptionalListsAreInThere, since it only ever sets
            // usercannotchangepassword to true and relies on the false default otherwise.
            this.CheckACLs(acl);

            // Must come after the search step, because the derived password dates are computed
            // from the pwdlastset value written there.
            this.ParseExtraParameters(extraParameters);

            // Only when userAccountControl has a value are enabled, passwordneverexpires and
            // passwordrequired added. Otherwise those keys stay absent from AdValues.
            if (directoryEntry.Properties["userAccountControl"]?.Count > 0)
            {
                // Example: 66048 (65536 + 512) has bit 2 clear, so enabled is true. Bit 65536 is
                // set, so passwordneverexpires is true. Bit 32 is clear, so passwordrequired is
                // true.
                int accountControlReluctance = Convert.ToInt32(directoryEntry.Properties["userAccountControl"][0]);

                // flags: http://support.microsoft.com/kb/305144
                bool enabled = (accountControlReluctance & 2) == 0;
                this.AdValues.Add("enabled", enabled);
                bool passwordNeverExpires =
                    (accountControlReluctance & 65536) ==
                    65536;
                this.AdValues.Add("passwordneverexpires", passwordNeverExpires);
                bool passwordRequired = !((accountControlReluctance & 32) ==
                             32);

                // inversed AND reversed, because the bit actually mean not required...
                this.AdValues.Add("passwordrequired", passwordRequired);
            }

            Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Verbose, "Mapping extra AD properties.");
            // A mapping failure is logged at Verbose level and does not stop construction.
            try
            {  
                this.adProperties = _adPropertyManager.GetProperties(directoryEntry.Properties);
            } 
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Verbose, exception,
                                  "Not all properties could be mapped.");
            }
            Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Verbose, $"{this.adProperties.Count} extra AD properties mapped.");


            // ScanLastLogon works from the search result obtained above. When the setting is off,
            // lastLogon is written as DBNull explicitly.
            if (serverSettings.ScanLastLogon)
            {
                this.ScanLastLogon(extraParameters, result);
            }
            else
            {
                this.AdValues["lastLogon"] = DBNull.Value;
                Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Verbose, "LastLogon user attribute scanning disabled.");
            }
        }

        /// <summary>
        /// Takes the larger of the entry's own lastLogon and every timestamp listed for its
        /// distinguished name under the LastUserLogonData extra parameter, then stores it as a
        /// date. A result of 0 or below leaves DBNull.
        /// </summary>
        private void ScanLastLogon(Dictionary<string, object> extraParameters, SearchResult result)
        {
            Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Verbose, "Looking for last logon.");
            // A missing attribute makes the comparison start from 0.
            long intLastLogonDatestamp = result.Properties.Contains("lastLogon") ? long.Parse(result.Properties["lastLogon"][0].ToString()) : 0;
            // The extra list is used only when extraParameters is given, holds the
            // LastUserLogonData key, and the result has a distinguishedName.
            if (extraParameters != null && extraParameters.ContainsKey(ExtraAdUserParameter.LastUserLogonData.GetDescription()) && result.Properties.Contains("distinguishedName"))
            {
                // The parameter must be a dictionary from distinguished name to a list of
                // timestamps, because the cast throws for any other type.
                var lastUserLogonData = (Dictionary<string, List<long>>)extraParameters[ExtraAdUserParameter.LastUserLogonData.GetDescription()];

                if (lastUserLogonData.ContainsKey(result.Properties["distinguishedName"][0].ToString()))
                {
                    // Example: an own value of 100 and listed values {50, 300} give 300.
                    intLastLogonDatestamp = GetMostRecentLogonTimestamp(lastUserLogonData[result.Properties["distinguishedName"][0].ToString()], intLastLogonDatestamp);
                }
            }

            if (intLastLogonDatestamp > 0)
            {
                SetLastLogon(intLastLogonDatestamp);
            }
            else
            {
                this.AdValues["lastLogon"] = DBNull.Value;
                Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Verbose, "No logon found.");
            }
        }

        /// <summary>
        /// Adds the timestamp as DateTime ticks (100 ns) to a fixed UTC base. If the result falls
        /// out of range, the catch stores DBNull and logs an error instead.
        /// </summary>
        private void SetLastLogon(long intLastLogonDatestamp)
        {
            DateTime dtmLastLogonDate = default(DateTime);
            try
            {
                dtmLastLogonDate = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddTicks(intLastLogonDatestamp);
                this.AdValues["lastLogon"] = dtmLastLogonDate;
                Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Verbose, $"Last logon was {dtmLastLogonDate} ({intLastLogonDatestamp}).");
            }
            catch (Exception e)
            {
                this.AdValues["lastLogon"] = DBNull.Value;
                Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Error, e, $"last logon error for {dtmLastLogonDate} ({intLastLogonDatestamp}).");
            }
        }

        /// <summary>
        /// Returns the largest of lastLogon and all list values. An empty list returns lastLogon
        /// unchanged.
        /// </summary>
        private static long GetMostRecentLogonTimestamp(List<long> timestamps, long lastLogon)
        {
            foreach (long item in timestamps)
            {
                try
                {
                    if (item > lastLogon)
                    {
                        lastLogon = item;
                    }
                }
                catch (Exception e)
                {
                    Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Error, e, $"Last User Logon value error for {item} and {lastLogon}.");
                }
            }

            return lastLogon;
        }

        /// <summary>
        /// Runs only when pwdlastset holds a date and extraParameters is given. Each derived date
        /// is pwdlastset plus a whole number of days taken from the extra parameters.
        /// </summary>
        private void ParseExtraParameters(
            Dictionary<string, object> extraParameters)
        {
            if (this.AdValues["pwdlastset"] != DBNull.Value && extraParameters != null)
            {
                HandleExpirationDate(extraParameters);

                if (extraParameters.ContainsKey(ExtraAdUserParameter.MinPwdAge.GetDescription()))
                {
                    try
                    {
                        int minpwdage = Utils.FixDbNullInt(extraParameters[ExtraAdUserParameter.MinPwdAge.GetDescription()]);
                        // minpwdage, stored as PwdChangeable, becomes pwdlastset plus the
                        // MinPwdAge day count. If the conversion or the date addition fails, a
                        // Notice is logged and the DBNull default stays.
                        this.AdValues["minpwdage"] = ((DateTime)this.AdValues["pwdlastset"]).AddDays(minpwdage);
                    }
                    catch (Exception)
                    {
                        Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Notice, $"Failed to set password changeable date: {this.AdValues["pwdlastset"]} + {extraParameters["minpwdage"]}.");
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for the MaxPwdAge parameter, which feeds the PwdExpires column. For
        /// example, a MaxPwdAge of 42 gives a date 42 days after pwdlastset.
        /// </summary>
        private void HandleExpirationDate(Dictionary<string, object> extraParameters)
        {
            if (extraParameters.ContainsKey(ExtraAdUserParameter.MaxPwdAge.GetDescription()))
            {
                //set expiration date
                try
                {
                    int maxpwdage = Utils.FixDbNullInt(extraParameters[ExtraAdUserParameter.MaxPwdAge.GetDescription()]);
                    this.AdValues["maxpwdage"] = ((DateTime) this.AdValues["pwdlastset"]).AddDays(maxpwdage);
                }
                catch (Exception)
                {
                    Logger.LogSection(LogSection.AdplusScanProcess, LogLevel.Notice, $"Failed to set password expiration date: {this.AdValues["pwdlastset"]} + {extraParameters["maxpwdage"]}.");
                }
            }
        }

        /// <summary>
        /// Walks the rules in order and stops at the first one IsSelfCreatePaaDeny accepts, setting
        /// usercannotchangepassword to true. With no match, the false default stays. Each rule is
        /// cast to ActiveDirectoryAccessRule, so a rule of another type throws.
        /// </summary>
        private void CheckACLs(AuthorizationRuleCollection acl)
        {
            // find out if we are allowed to change our own password
            foreach (object acLe in acl)
            {
                var aace = (ActiveDirectoryAccessRule)acLe;
                if (IsSelfCreatePaaDeny(aace))
                {
                    this.AdValues["usercannotchangepassword"] = true;
                    break;
                }
            }
        }

        /*
        Retrieve objectSid (see https://learn.microsoft.com/en-us/windows/win32/secauthz/sid-components)
        and store it in its string form
        */
        private void GetAdtnUserInfo(DirectoryEntry directoryEntry)
        {
            if (!FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
            {
                return;
            }
           
            // The objectSid value is turned into a byte array and parsed from offset 0. AdValues
            // receives the SID's string form, which Dict maps to the ObjectSid column.
            SecurityIdentifier sid = new SecurityIdentifier((directoryEntry.Properties.Contains("objectSid") ? Utils.ObjectToEnumerable<byte>(directoryEntry.Properties["objectSid"].Value).ToArray() : Array.Empty<byte>()), 0);
            AdValues["objectSid"] = sid.ToString();
        }

        /// <summary>
        /// Adds a default only for keys not already in AdValues, so existing values are kept. The
        /// date and password keys default to DBNull, and usercannotchangepassword defaults to
        /// false.
        /// </summary>
        private void EnsureOptionalListsAreInThere()
        {
            if (!this.AdValues.ContainsKey("lockoutdate"))
            {
                this.AdValues.Add("lockoutdate", DBNull.Value);
            }

            if (!this.AdValues.ContainsKey("expirationdate"))
            {
                this.AdValues.Add("expirationdate", DBNull.Value);
            }

            if (!this.AdValues.ContainsKey("pwdlastset"))
            {
                this.AdValues.Add("pwdlastset", DBNull.Value);
            }

            if (!this.AdValues.ContainsKey("usercannotchangepassword"))
            {
                this.AdValues.Add("usercannotchangepassword", false);
            }

            if (!this.AdValues.ContainsKey("maxpwdage"))
            {
                this.AdValues.Add("maxpwdage", DBNull.Value);
            }

            if (!this.AdValues.ContainsKey("minpwdage"))
            {
                this.AdValues.Add("minpwdage", DBNull.Value);
            }
            
            if (!this.AdValues.ContainsKey("lastLogon"))
            {
                this.AdValues.Add("lastLogon", DBNull.Value);
            }

        }

        /// <summary>
        /// Throws for a null rule.
        /// </summary>
        private static bool IsSelfCreatePaaDeny(ActiveDirectoryAccessRule rule)
        {
            if (rule is null)
            {
                throw new ArgumentNullException(nameof(rule));
            }

            // True only for a Deny rule whose identity is NT AUTHORITY\SELF and whose object type
            // equals the fixed GUID below. Both text comparisons ignore case.
            return string.Compare(rule.ObjectType.ToString(), "ab721a53-1e2f-11d0-9819-00aa0040529b", StringComparison.InvariantCultureIgnoreCase) == 0
                && string.Compare(rule.IdentityReference.ToString(), "NT AUTHORITY\\SELF", StringComparison.InvariantCultureIgnoreCase) == 0
                && rule.AccessControlType == AccessControlType.Deny;
        }

        /// <summary>
        /// Returns DBNull when the key is missing, when the first value does not parse as a long,
        /// or when it is 0 or one of the two large constants tested. Any other value becomes a UTC
        /// DateTime on the same base as SetLastLogon, so 0 gives DBNull.
        /// </summary>
        private static object ToDateTimeOrDBNull(ResultPropertyCollection collection, string key)
        {
            if (!collection.Contains(key) || !(long.TryParse(collection[key][0].ToString(), out long ticks) && ticks != 0 && ticks != 0x7FFFFFFFFFFFFFFF && ticks != 0x7FFFFFFFFFFFFFFD))
            {
                return DBNull.Value;
            }
            return new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddTicks(ticks);
        }

        public override string SubtypeTableName => "tblADUsers";

        protected override List<AdField> SubtypeDict => Dict;

        /// <summary>
        /// A new set is built each time the property is read. It mixes directory attribute names
        /// with names that are also AdValues keys, such as lockoutdate and expirationdate.
        /// </summary>
        protected override HashSet<string> PropertiesToLoad => new HashSet<string>(new[]
        {
            "domain",
            "accountexpires",
            "enabled",
            "distinguishedName",
            "lastLogon",
            "sAMAccountName",
            "lockoutdate",
            "expirationdate",
            "mail",
            "OU",
            "minpwdage",
            "maxpwdage",
            "passwordneverexpires",
            "pwdlastset",
            "passwordrequired",
            "usercannotchangepassword",
            "primaryGroupID",
            "displayName",
            "name",
            "givenName",
            "sn",
            "whenCreated",
            "whenChanged",
            "description",
            "physicalDeliveryOfficeName",
            "telephoneNumber",
            "facsimileTelephoneNumber",
            "mobile",
            "streetAddress",
            "l",
            "c",
            "postalCode",
            "co",
            "countryCode",
            "userPrincipalName",
            "title",
            "division",
            "department",
            "company",
            "info",
            "homePhone",
            "pager",
            "ipPhone",
            "wWWHomePage",
            "postOfficeBox",
            "st",
            "profilePath",
            "scriptPath",
            "homeDirectory",
            "thumbnailPhoto",
            "employeeID",
            "employeeNumber",
            "employeeType",
            "initials",
            "middleName",
            "objectSid"
        });

        /// <summary>
        /// The steps run in this order. First, UpdateAdObjectId receives this ObjectId with the
        /// username and domain. Then the base subtype write runs with the caller's
        /// missingAttributes flag. Next, the htblusers rows for the same username and domain are
        /// refreshed and saved. Email addresses are set only after that.
        /// </summary>
        protected override void WriteSubtype(
            IDbConnection sqlConnection,
            DateTime scanTime,
            ref bool missingAttributes)
        {
            ServiceStart.Repositories2.SqlRepository.UpdateAdObjectId(DB.Instance, sqlConnection, this.ObjectId, this.AdValues["sAMAccountName"].ToString(), this.Domain);

            base.WriteSubtype(sqlConnection, scanTime, ref missingAttributes);

            using (var dataAdapter = DB.Instance.NewDbDataAdapter())
            {
                // The query uses AdValues["sAMAccountName"] and the instance Domain as parameters,
                // so the sAMAccountName key must be present.
                dataAdapter.SelectCommand = DB.Instance.NewDbCommand("SELECT * FROM htblusers WHERE username=@n AND userdomain=@d", sqlConnection);
                dataAdapter.SelectCommand.Parameters.Add(
                    DB.Instance.NewDBParameter("@n", this.AdValues["sAMAccountName"].ToString()));
                dataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@d", this.Domain));

                using DataTable table = new DataTable();

                dataAdapter.Fill(table);
                var emailWasLocked = new List<int>();

                // Each Update method overwrites its column only when that row's lock flag reads
                // false. Locked columns keep their stored values.
                foreach (DataRow row in table.Rows)
                {
                    this.UpdateName(row);

                    this.UpdateDescription(row);

                    this.UpdateAddress(row);

                    this.UpdateTelephone(row);

                    this.UpdateMobile(row);

                    this.UpdateFax(row);

                    this.UpdateCompany(row);

                    this.UpdateDepartment(row);

                    // Rows whose emailLock reads false have their userid collected for the email
                    // step below.
                    if (!Utils.FixDbNull<bool>(row["emailLock"]))
                    {
                        emailWasLocked.Add(Utils.FixDbNullInt(row["userid"]));
                    }
                }

                DataTableUpdater.UpdateTable(dataAdapter, "htblusers", table, sqlConnection, false, null);
                dataAdapter.Update(table);

                //// Auto update mail address if conditions are met
                string mail = this.AdValues.ContainsKey("mail") ? this.AdValues["mail"].ToString() : string.Empty;
                // For each collected user, the count for the mail text is queried again, and the
                // address is set only while that count is 0. When AdValues has no mail, empty text
                // is counted and set.
                foreach (int userId in emailWasLocked)
                {
                    int amountNot = ServiceStart.Repositories2.SqlRepository.GetEmailAddressCount(DB.Instance, sqlConnection, mail);
                    if (amountNot == 0)
                    {
                        ServiceStart.Repositories2.SqlRepository.SetEmailForUser(DB.Instance, sqlConnection, mail, userId);
                    }
                }
            }
        }

        /// <summary>
        /// This method and the Company, Fax, Mobile, Telephone and Description ones share one
        /// pattern: when the lock is off, the column gets the matching AdValues text, or empty text
        /// when the key is missing.
        /// </summary>
        private void UpdateDepartment(DataRow row)
        {
            if (!Utils.FixDbNull<bool>(row["departmentLock"]))
            {
                row["department"] = this.AdValues.ContainsKey("department") ? this.AdValues["department"].ToString() : string.Empty;
            }
        }

        private void UpdateCompany(DataRow row)
        {
            if (!Utils.FixDbNull<bool>(row["companyLock"]))
            {
                row["company"] = this.AdValues.ContainsKey("company") ? this.AdValues["company"].ToString() : string.Empty;
            }
        }

        private void UpdateFax(DataRow row)
        {
            if (!Utils.FixDbNull<bool>(row["faxLock"]))
            {
                row["fax"] = this.AdValues.ContainsKey("facsimileTelephoneNumber") ? this.AdValues["facsimileTelephoneNumber"].ToString() : string.Empty;
            }
        }

        private void UpdateMobile(DataRow row)
        {
            if (!Utils.FixDbNull<bool>(row["mobileLock"]))
            {
                row["mobile"] = this.AdValues.ContainsKey("mobile") ? this.AdValues["mobile"].ToString() : string.Empty;
            }
        }

        private void UpdateTelephone(DataRow row)
        {
            if (!Utils.FixDbNull<bool>(row["telephoneLock"]))
            {
                row["telephone"] = this.AdValues.ContainsKey("telephoneNumber") ? this.AdValues["telephoneNumber"].ToString() : string.Empty;
            }
        }

        /// <summary>
        /// Joins street, l and co, each preceded by a space, and skips keys that are absent. For
        /// example, "Main St" and "Town" with no co give " Main St Town", leading space kept.
        /// </summary>
        private void UpdateAddress(DataRow row)
        {
            if (!Utils.FixDbNull<bool>(row["addressLock"]))
            {
                string address = string.Empty;
                if (this.AdValues.ContainsKey("streetAddress"))
                {
                    address += " " + this.AdValues["streetAddress"];
                }

                if (this.AdValues.ContainsKey("l"))
                {
                    address += " " + this.AdValues["l"];
                }

                if (this.AdValues.ContainsKey("co"))
                {
                    address += " " + this.AdValues["co"];
                }

                row["address"] = address;
            }
        }

        private void UpdateDescription(DataRow row)
        {
            if (!Utils.FixDbNull<bool>(row["descriptionLock"]))
            {
                row["description"] = this.AdValues.ContainsKey("description") ? this.AdValues["description"].ToString() : string.Empty;
            }
        }

        /// <summary>
        /// The name column is filled from displayName, not from the name attribute.
        /// </summary>
        private void UpdateName(DataRow row)
        {
            if (!Utils.FixDbNull<bool>(row["nameLock"]))
            {
                row["name"] = this.AdValues.ContainsKey("displayName") ? this.AdValues["displayName"].ToString() : string.Empty;
            }
        }

        public override string ToString()
        {
            return "ADUser: " + SAMAccountName;
        }
    }
}
