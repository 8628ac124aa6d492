using System;
using System.Collections.Generic;
using System.Data;
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.IDL;
using PrineMex.IDL.Warranty;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using Miletra.WarrantyScanning;
using Miletra.WarrantyScanning.Dell;
using Miletra.WarrantyScanning.Interfaces;

namespace PrineMex.Jobs
{
	/// <summary>
	/// Job that marks assets to be scanned for their warranty on the Dell API.
	/// </summary>
	/// <seealso cref="JobDefinition" />
	public sealed class DellWarrantyJob : WarrantyApiJobBase<DellWarrantyDeviceData>
	{
		private readonly IDellWarrantyManager dellWarrantyManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="DellWarrantyJob" /> class.
		/// </summary>
		/// <param name="scanConfiguration">The scan configuration.</param>
		/// <param name="dbContextFactory">The db context factory.</param>
		/// <param name="dellWarrantyManager">The dell warranty manager.</param>
		/// <param name="invalidWarrantySerialRepository">The invalid warranty serial repository.</param>
		/// <param name="warrantyApiKeyRepository">The warranty API key repository.</param>
		/// <param name="dateTimeService">The date time service.</param>
		/// <param name="systemUpdateRepository">The system update repository.</param>
		/// <param name="warrantyScanning">The warranty scanning.</param>
		/// <param name="db">The database helper.</param>
		/// <exception cref="System.ArgumentNullException">if any of the parameters are null.</exception>
		public DellWarrantyJob(IScanConfig scanConfiguration, IDbContextFactory dbContextFactory,
			IDellWarrantyManager dellWarrantyManager, IInvalidWarrantySerialRepository invalidWarrantySerialRepository,
			IWarrantyApiKeyRepository warrantyApiKeyRepository, IDateTimeService dateTimeService,
			ISystemUpdateRepository systemUpdateRepository, IWarrantyScanning warrantyScanning, IDB db)
			: base(scanConfiguration, dbContextFactory, invalidWarrantySerialRepository, warrantyApiKeyRepository,
				dateTimeService, systemUpdateRepository, warrantyScanning, db)
		{
			// Only this dependency is checked here; the base constructor receives the rest.
			this.dellWarrantyManager = dellWarrantyManager ?? throw new ArgumentNullException(nameof(dellWarrantyManager));
		}

		/// <summary>
		/// The manufacturer terms used to resolve the warranty API key and secret.
		/// </summary>
		public static readonly IReadOnlyList<string> ManufacturerTerms = new List<string> { "dell", "alienware", "equallogic" }.AsReadOnly();

		/// <inheritdoc />
		protected override string VendorType => "DELL";

		/// <inheritdoc />
		protected override LogSection Section => LogSection.WARRANTY_DELL;

		/// <inheritdoc />
		protected override string RequestLimitSetting => "DellWarrantyApiRequestLimit";

		/// <inheritdoc />
		protected override string ChunkSizeSetting => "DellWarrantyApiChunkSize";

		/// <inheritdoc />
		protected override int DefaultChunkSize => 100;

		/// <inheritdoc />
		protected override IReadOnlyList<string> ManufacturerIndications => ManufacturerTerms;

		/// <inheritdoc />
		protected override DellWarrantyDeviceData MapAsset(DataRow row) => new DellWarrantyDeviceData
		{
			AssetId = row.Field<int>("AssetID"),
			Serialnumber = row.Field<string>("Serialnumber")
		};

		/// <inheritdoc />
		protected override bool AllowsFallback(TsysWarrantyApiKeyCachedRow cache) => cache.Fallback;

		/// <inheritdoc />
		protected override WarrantyApiResult Fetch(WarrantyCredentials credentials,
			List<DellWarrantyDeviceData> chunk)
		{
			// Fallback credentials use the shared Miletra account, so no key or secret is
			// passed.
			return credentials.IsFallback
				? this.dellWarrantyManager.GetWarrantyDellWithMiletraCredentials(chunk, this.Log)
				: this.dellWarrantyManager.GetWarrantyDell(chunk, credentials.Key, credentials.Secret, this.Log);
		}

		/// <inheritdoc />
		protected override WarrantyApiResult ValidateCredentials(WarrantyCredentials credentials)
		{
			return credentials.IsFallback
				? this.dellWarrantyManager.ValidateMiletraCredentials(this.Log)
				: this.dellWarrantyManager.ValidateCredentials(credentials.Key, credentials.Secret, this.Log);
		}

		/// <inheritdoc />
		protected override WarrantyCredentials ResolveCredentials(TsysWarrantyApiKeyCachedRow cache)
		{
			var (key, secret) = this.GetKeyAndSecret(cache);
			// A customer key is used only when both key and secret are non-empty; a key without a
			// secret falls through to the fallback rules.
			if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(secret))
			{
				return WarrantyCredentials.Customer(key, secret);
			}

			if (!cache.Fallback)
			{
				Logger.LogSection(this.Section, LogLevel.INFO, "No usable warranty API key and secret, and falling back to the Miletra credentials is disabled.");
				// Null means there are no usable credentials for this run.
				return null;
			}

			Logger.LogSection(this.Section, LogLevel.INFO, "No usable warranty API key and secret, using the Miletra credentials.");
			return WarrantyCredentials.SharedFallback;
		}
	}
}
