/*
 * Holds a small snapshot of a directory object (domain, account name, subtype table and object id)
 * plus a process-wide cache of these snapshots keyed by distinguished name. Entries go in through
 * AddToCache and come out through GetFromCache, which drops entries older than LifeTime by
 * database time. RemoveByObjectId clears entries by object id. One static lock guards every cache
 * access. Equality and hashing use domain and account name without regard to case, while ordering
 * uses the object id.
 */
namespace PrineMex.AD
{
    using System;
    using System.Collections.Generic;
    using PrineMex.Utilities;

    public class AdRelative : IComparable
    {
        /// <summary>
        /// Resolved once from the container when the type initialises. The creation stamps and the
        /// expiry check both read its database clock.
        /// </summary>
        private static readonly IDateTimeService _dateTimeService = DiContainer.GetInstance<IDateTimeService>();

        private static readonly TimeSpan LifeTime = new TimeSpan(20, 0, 0);

        private readonly string samAccountName;
        private readonly string domain;
        private readonly string subtypeTableName;
        private static readonly object cacheLocker = new object();
        private static readonly Dictionary<string, AdRelative> userCache = new Dictionary<string, AdRelative>(StringComparer.InvariantCultureIgnoreCase); // has to be caseinsensitive
        private readonly int objectId;
        /// <summary>
        /// Stamped from the database clock at construction. GetFromCache compares it with LifeTime
        /// to expire the entry.
        /// </summary>
        private readonly DateTime creationDate = _dateTimeService.GetDatabaseDateTime();

        public AdRelative(ADObject obj)
        {
            this.domain = obj.Domain;
            this.samAccountName = obj.SAMAccountName;
            this.subtypeTableName = obj.SubtypeTableName;
            this.objectId = obj.ObjectId;
        }

        public string SAMAccountName => this.samAccountName;

        public string Domain => this.domain;

        public string SubtypeTableName => this.subtypeTableName;

        public int ObjectId => this.objectId;

        public override bool Equals(object obj)
        {
            var objAsAdRelative = obj as AdRelative;
            if (objAsAdRelative == null)
            {
                return false;
            }
            return string.Equals(this.Domain, objAsAdRelative.Domain, StringComparison.InvariantCultureIgnoreCase) && string.Equals(this.SAMAccountName, objAsAdRelative.SAMAccountName, StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Hashes the lower-cased Domain\SAMAccountName text, so two objects that the
            // case-insensitive Equals treats as equal also hash alike.
            return this.ToString().ToLowerInvariant().GetHashCode();
        }

        public int CompareTo(object obj)
        {
            // Orders by ObjectId only, so two objects can compare as 0 yet be unequal. The cast
            // throws unless obj is an AdRelative.
            return this.ObjectId.CompareTo(((AdRelative)obj).ObjectId);
        }

        public override string ToString()
        {
            return this.Domain + "\\" + this.SAMAccountName;
        }

        public static void AddToCache(ADObject obj)
        {
            AddToCache(obj.DistinguishedName, new AdRelative(obj));
        }

        /// <summary>
        /// Stores the snapshot only when the key is new or the cached entry has an ObjectId of 0 or
        /// below. For example, a cached ObjectId of 7 is kept, while a cached 0 is replaced.
        /// </summary>
        public static void AddToCache(string distName, AdRelative obj)
        {
            lock (cacheLocker)
            {
                if (!userCache.ContainsKey(distName) || userCache[distName].ObjectId <= 0)
                {
                    userCache[distName] = obj;
                }
            }
        }

        public static AdRelative GetFromCache(string distName)
        {
            lock (cacheLocker)
            {
                if (!userCache.ContainsKey(distName))
                {
                    return null;
                }

                AdRelative r = userCache[distName];
                // An entry that is null, or whose creation time plus 20 hours is at or before now,
                // is removed and reported as a miss (null).
                if (r == null || (r.creationDate + LifeTime) <= _dateTimeService.GetDatabaseDateTime())
                {
                    userCache.Remove(distName);
                    return null;
                }
                else
                {
                    return r;
                }
            }
        }

        /// <summary>
        /// Removes every key whose snapshot carries this object id, so several distinguished names
        /// can be dropped in one call.
        /// </summary>
        public static void RemoveByObjectId(int objectId)
        {
            lock (cacheLocker)
            {
                var keysToRemove = new List<string>();

                foreach (var kvp in userCache)
                {
                    var relative = kvp.Value;
                    if (relative != null && relative.ObjectId == objectId)
                    {
                        // Collect the keys first; the dictionary is not modified while it is being enumerated.
                        keysToRemove.Add(kvp.Key);
                    }
                }

                foreach (string keyToRemove in keysToRemove)
                {
                    userCache.Remove(keyToRemove);
                }
            }
        }
    }
}
