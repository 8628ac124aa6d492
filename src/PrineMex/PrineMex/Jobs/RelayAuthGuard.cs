// Guards the agent scans' pulls from the cloud relay (SynchronizeEchoAssetsJob): no call before the relay job's first
// validation after the start; after the relay refused this server's key, no call until a new enrolment (EnrolmentCount
// grows) or a later success. A refusal that crossed an enrolment was made with the old key and blocks nothing.
using System;
using Miletra.EF.Toolkit;
using PrineMex.Domain.Echo;
using PrineMex.Logging;
using PrineMex.Utilities.License;

namespace PrineMex.Jobs
{

public partial interface IRelayEnrolmentState
{
    bool FirstAttemptFinished { get; }
}

public partial class RelayAuthGuard : IRelayAuthGuard
{
    private readonly IRelayEnrolmentState enrolmentState;
    // the enrolment count when the relay last refused the key; null: no refusal since the last success
    private int? rejectedAtEnrolment;

    public RelayAuthGuard(IRelayEnrolmentState enrolmentState) => this.enrolmentState = enrolmentState;

    /// <summary>How long the data job waits after the start (none: its own default).</summary>
    public static TimeSpan? DataJobStartupDelay { get; set; }

    public int EnrolmentCount { get; set; }

    public bool MayCallRelay() =>
        enrolmentState.FirstAttemptFinished && (rejectedAtEnrolment is not { } rejectedAt || EnrolmentCount > rejectedAt);

    public void HandleRejection(RelayAuthRejectedException rejection, int enrolmentCountBefore, EchoRelayConfig echoRelayConfig, IDbContext dbContext)
    {
        if (EnrolmentCount != enrolmentCountBefore)
        {
            Logger.LogSection(LogSection.Echo, LogLevel.Info, "The relay refused the key the server was enrolled with before; a new enrolment has been made since.");
            return;
        }

        rejectedAtEnrolment = EnrolmentCount;
        Logger.LogSection(LogSection.Echo, LogLevel.WARN, $"The relay refused this server's key ({rejection.Message}); waiting for the relay key to be validated again.");
        // the relay job validates the key on its next run
        echoRelayConfig.RequestValidation = true;
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.ExecuteNonQuery("UPDATE tblEchoRelayConfig SET RequestValidation = 1 WHERE RelayKey = @RelayKey",
            db.NewDBParameter("@RelayKey", echoRelayConfig.RelayKey?.ToString()));
    }

    public void HandleSuccess(EchoRelayConfig echoRelayConfig)
    {
        if (rejectedAtEnrolment != null)
            Logger.LogSection(LogSection.Echo, LogLevel.Info, "The relay accepts this server's key again.");
        rejectedAtEnrolment = null;
    }
}
}

namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class RelayEnrolmentState
    {
        public bool FirstAttemptFinished => firstAttemptFinished;
    }
}
