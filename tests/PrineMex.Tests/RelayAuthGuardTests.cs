using PrineMex;
using PrineMex.Jobs;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>The relay guard of SynchronizeEchoAssetsJob on the service's wiring. The job stops first at its licence check
/// (no licence: "License does not allow LsAgent relay access"); this test begins behind it, calling the guard as the job does.</summary>
[Collection("PrineMex in-process")]
public class RelayAuthGuardTests
{
    public RelayAuthGuardTests() { Assert.NotNull(SavePipelineTests.Wiring); SavePipelineTests.Use(Db); }

    private const string Db = "miletra_test_inprocess";
    private const string RelayKey = "99999999-0000-0000-0000-000000000009";

    [Fact]
    public void The_guard_waits_for_the_first_validation_and_a_new_enrolment_after_a_refusal()
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        Sql(Db, $"DELETE FROM tblEchoRelayConfig WHERE ServerName = 'relay-test'; INSERT INTO tblEchoRelayConfig (ServerName, RelayKey, Enabled) VALUES ('relay-test', '{RelayKey}', 1)");
        var guard = DiContainer.GetInstance<IRelayAuthGuard>();
        var config = new PrineMex.Domain.Echo.EchoRelayConfig { Enabled = true, RelayKey = Guid.Parse(RelayKey) };
        Miletra.EF.Toolkit.IDbContext context = null!; // the job's context; the guard writes through the service's DB

        Assert.False(guard.MayCallRelay());
        DiContainer.GetInstance<IRelayEnrolmentState>().MarkFirstAttemptFinished();
        Assert.True(guard.MayCallRelay());

        // refused with the current key: no calls, the relay job is asked to validate the key again
        guard.HandleRejection(new PrineMex.Utilities.License.RelayAuthRejectedException(), guard.EnrolmentCount, config, context);
        Assert.False(guard.MayCallRelay());
        Assert.True(config.RequestValidation);
        Assert.Equal("1", Sql(Db, "SELECT RequestValidation + 0 FROM tblEchoRelayConfig WHERE ServerName = 'relay-test'"));
        guard.EnrolmentCount++;
        Assert.True(guard.MayCallRelay());

        // a refusal that crossed a new enrolment was of the old key: it blocks nothing
        var before = guard.EnrolmentCount;
        guard.EnrolmentCount++;
        guard.HandleRejection(new PrineMex.Utilities.License.RelayAuthRejectedException(), before, config, context);
        Assert.True(guard.MayCallRelay());

        // a success after a refusal lets the calls go on
        guard.HandleRejection(new PrineMex.Utilities.License.RelayAuthRejectedException(), guard.EnrolmentCount, config, context);
        guard.HandleSuccess(config);
        Assert.True(guard.MayCallRelay());
    }
}
