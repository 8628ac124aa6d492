// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Jobs;

public partial interface IRelayAuthGuard
{
    int EnrolmentCount { get; set; }
    void HandleRejection(PrineMex.Utilities.License.RelayAuthRejectedException rejection, int enrolmentCountBefore, PrineMex.Domain.Echo.EchoRelayConfig echoRelayConfig, Miletra.EF.Toolkit.IDbContext dbContext);
    void HandleSuccess(PrineMex.Domain.Echo.EchoRelayConfig echoRelayConfig);
    bool MayCallRelay();
}

public partial interface IRelayEnrolmentState
{
    void MarkFirstAttemptFinished();
}

public partial interface IScanFileManager
{
    void ProcessScans(object value, object arg1);
}

