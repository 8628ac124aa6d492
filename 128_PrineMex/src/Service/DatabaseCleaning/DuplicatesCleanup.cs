/*
 * Runs the scheduled duplicate cleanup for software, software history and Mac application records
 * and returns how many items were removed. CleanUp only wraps the work in start and finish log
 * entries. The private method checks a config switch, reads a batch size, and passes a single
 * database context to the three manager calls in turn.
 */
using Miletra.EF.Toolkit;
using PrineMex.IBL.DatabaseCleaning;
using PrineMex.IBL.Softwares;
using PrineMex.Logging;
using PrineMex.Utilities;
using System;
using System.Configuration;

namespace Service.DatabaseCleaning
{
    [CLSCompliant(false)]
    public class DuplicatesCleanup : IDuplicatesCleanup
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly ISoftwareManager _softwareManager;
        private readonly ISoftwareHistoryManager _softwareHistoryManager;

        public DuplicatesCleanup(ISoftwareHistoryManager softwareHistoryManager, ISoftwareManager softwareManager,
            IDbContextFactory dbContextFactory)
        {
            _softwareHistoryManager = softwareHistoryManager ?? throw new ArgumentNullException(nameof(softwareHistoryManager));
            _softwareManager = softwareManager ?? throw new ArgumentNullException(nameof(softwareManager));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        public int CleanUp()
        {
            Logger.LogSection(LogSection.DUPLICATE_CLEANUP, LogLevel.INFO, "Started Duplicate Cleanup job.");
            var cleanedUpDuplicates = CleanUpSoftwareAndHistoryDuplicates();
            Logger.LogSection(LogSection.DUPLICATE_CLEANUP, LogLevel.INFO, $"Finished Duplicate Cleanup job, cleaned {cleanedUpDuplicates} items.");

            return cleanedUpDuplicates;
        }

        private int CleanUpSoftwareAndHistoryDuplicates()
        {
            // Cleanup runs only when this setting is exactly "0". A missing setting or any other
            // value returns 0 without touching the database.
            if (ConfigurationManager.AppSettings["SoftwareAndSoftwareHistoryCleanUpDisabled"] != "0")
            {
                return 0;
            }

            Logger.LogSection(LogSection.DUPLICATE_CLEANUP, LogLevel.INFO, "Starting software and software history cleanup");
            var returnValue = 0;
            // Each manager call receives this as its limit on asset ids; the value is 1000 when
            // the setting is not configured.
            var maxAmountOfIdsToGet = ConfigurationReader.GetIntSetting("AmountOfAssetIdsToTakeForDuplicateCleanup", 1000);

            // All three cleanups share one context, which is disposed when the block ends, and
            // their counts are added together; for example, 3, 0 and 2 return 5.
            using (var dbContext = _dbContextFactory.Create(44, "CleanUpSoftwareAndHistory"))
            {
                returnValue += _softwareManager.CleanUpSoftwareDuplicates(dbContext, maxAmountOfIdsToGet);
                returnValue += _softwareHistoryManager.CleanUpSoftwareHistoryDuplicates(dbContext, maxAmountOfIdsToGet);
                returnValue += _softwareManager.CleanUpMacApplicationDuplicates(dbContext, maxAmountOfIdsToGet);
            }
            Logger.LogSection(LogSection.DUPLICATE_CLEANUP, LogLevel.INFO, "Finished software and software history cleanup");

            return returnValue;
        }
    }
}
