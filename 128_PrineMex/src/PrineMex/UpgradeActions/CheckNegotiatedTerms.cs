/*
 * Upgrade step that runs only when negotiated terms exist. It makes sure the terms are set, turns
 * off device recognition on all scan servers and empties the recognition tables. Execute opens one
 * connection and builds the EF context on it, so the manager calls and the raw truncates run over
 * that same connection. No exception is caught here: a failure propagates to the caller, and the
 * finishing log line is not written.
 */
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities.Data;
using System.Data;

namespace PrineMex.UpgradeActions;

using System;

public class CheckNegotiatedTerms : ICheckNegotiatedTerms, IUpgradeAction
{
	private readonly IScanConfig scanConfig;

	private readonly ISqlRepository sqlRepository;

	private readonly IDbContextFactory contextFactory;

	private readonly IDB db;

	private readonly INegotiatedTermsManager negotiatedTermsManager;

	public CheckNegotiatedTerms(IScanConfig scanConfig, INegotiatedTermsManager negotiatedTermsChecker, ISqlRepository sqlRepository, IDbContextFactory contextFactory, IDB db)
	{
		this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
		negotiatedTermsManager = negotiatedTermsChecker ?? throw new ArgumentNullException("negotiatedTermsChecker");
		this.sqlRepository = sqlRepository ?? throw new ArgumentNullException("sqlRepository");
		this.contextFactory = contextFactory ?? throw new ArgumentNullException("contextFactory");
		this.db = db ?? throw new ArgumentNullException("db");
	}

	public void Execute(string version)
	{
		Logger.AlwaysLogSection(LogSection.Upgrade, LogLevel.Debug, $"Upgraded from version {version} to {scanConfig.ServiceVersion} - going to check negotiated terms");
		using (var dbConnection = db.NewDbConnection(36, "Execute", "C:\\Users\\circleci\\project\\Service\\UpgradeActions\\CheckNegotiatedTerms.cs")) {
            dbConnection.Open();
            // The context is created on the connection that is already open. It is declared inside
            // the block, so it is disposed before that connection.
            using var contextManager = new ContextManager(contextFactory, null, dbConnection);
            if (negotiatedTermsManager.HasNegotiatedTerms(contextManager.Context))
            {
                ApplyNegotiatedTerms(contextManager.Context, dbConnection);
            }
        }
		Logger.AlwaysLogSection(LogSection.Upgrade, LogLevel.Debug, $"Upgraded from version {version} to {scanConfig.ServiceVersion} - finished checking negotiated terms");
	}

	/// <summary>
	/// The steps run in this order: terms are filled in first, then recognition is disabled on all
	/// scan servers, and only then are the two recognition tables truncated.
	/// </summary>
	private void ApplyNegotiatedTerms(IDbContext dbContext, IDbConnection connection)
	{
		negotiatedTermsManager.UpdateNegotiatedTermsIfNotSet(dbContext);
		negotiatedTermsManager.DisableDeviceRecognitionForAllScanServers(dbContext);
		TruncateRecognitionTables(connection);
	}

	private void TruncateRecognitionTables(IDbConnection connection)
	{
		sqlRepository.TruncateDeviceRecognition(db, connection);
		sqlRepository.TruncateRecognitionQueue(db, connection);
	}
}
