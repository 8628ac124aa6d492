/*
 * Plugs vendor-specific settings and calls into the shared warranty job base: the overrides give
 * the vendor tag, log section, config setting names, default chunk size, manufacturer match terms
 * and an extra asset column. MapAsset turns each asset row into a device record carrying that
 * extra column. Fetch sends one chunk of records and ValidateCredentials checks a key and secret.
 * Both go through the injected warranty manager and pass the inherited Log along. The base
 * constructor gets every other dependency, and the manager is the only one this class keeps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.BL.Warranty;
using PrineMex.Domain.Warranty;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Warranty;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using Miletra.WarrantyScanning.Hp;
using Miletra.WarrantyScanning.Interfaces;

namespace PrineMex.Jobs
{
    public sealed class HpWarrantyJob : WarrantyApiJobBase<HpWarrantyDeviceData>
    {
        /// <summary>
        /// Lowercase manufacturer terms exposed through ManufacturerIndications; AsReadOnly wraps
        /// the list so callers holding the public static cannot add or remove entries.
        /// </summary>
        public static readonly IReadOnlyList<string> ManufacturerTerms = new List<string>
        {
            "hewlett",
            "packard",
            "hp",
            "hwp"
        }.AsReadOnly();

        private readonly IHpWarrantyManager hpWarrantyManager;

        public HpWarrantyJob(
            IScanConfig scanConfiguration,
            IDbContextFactory dbContextFactory,
            IHpWarrantyManager hpWarrantyManager,
            IInvalidWarrantySerialRepository invalidWarrantySerialRepository,
            IWarrantyApiKeyRepository warrantyApiKeyRepository,
            IDateTimeService dateTimeService,
            ISystemUpdateRepository systemUpdateRepository,
            IWarrantyScanning warrantyScanning,
            IDB db)
            : base(
                scanConfiguration,
                dbContextFactory,
                invalidWarrantySerialRepository,
                warrantyApiKeyRepository,
                dateTimeService,
                systemUpdateRepository,
                warrantyScanning,
                db)
        {
            this.hpWarrantyManager = hpWarrantyManager ?? throw new ArgumentNullException(nameof(hpWarrantyManager));
        }

        protected override string VendorType => "HP";

        protected override LogSection Section => LogSection.HpWarrantyApi;

        /// <summary>
        /// nameof yields the property name itself as the setting key, so renaming the property on
        /// ConfigurationReader keeps this key in step.
        /// </summary>
        protected override string RequestLimitSetting => nameof(ConfigurationReader.HpWarrantyApiRequestLimit);

        protected override string ChunkSizeSetting => nameof(ConfigurationReader.HpWarrantyApiChunkSize);

        protected override int DefaultChunkSize => 50;

        protected override IReadOnlyList<string> ManufacturerIndications => ManufacturerTerms;

        /// <summary>
        /// The leading comma means this text is appended after other column names; it supplies the
        /// SystemSku value that MapAsset reads.
        /// </summary>
        protected override string AdditionalAssetColumns => ", tblAssetCustom.SystemSku";

        protected override HpWarrantyDeviceData MapAsset(DataRow row)
        {
            return new HpWarrantyDeviceData
            {
                AssetId = row.Field<int>("AssetID"),
                Serialnumber = row.Field<string>("Serialnumber"),
                Sku = row.Field<string>("SystemSku") ?? string.Empty
            };
        }

        protected override Miletra.WarrantyScanning.WarrantyApiResult Fetch(
            WarrantyCredentials credentials,
            List<HpWarrantyDeviceData> chunk)
        {
            // The whole chunk goes out in one manager call, with the key and secret taken from the
            // credentials.
            return hpWarrantyManager.GetWarrantyHp(chunk, credentials.Key, credentials.Secret, Log);
        }

        protected override Miletra.WarrantyScanning.WarrantyApiResult ValidateCredentials(WarrantyCredentials credentials)
        {
            return hpWarrantyManager.ValidateCredentials(credentials.Key, credentials.Secret, Log);
        }
    }
}
