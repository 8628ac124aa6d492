using PrineMex.Utilities.HttpClient;
using Xunit;

namespace PrineMex.Tests;

/// <summary>The error a Chrome OS / Workspace ONE target keeps when no credential worked (the jobs stop first at their licence check).</summary>
public class CredentialCheckSummaryTests
{
    [Fact]
    public void The_summary_names_each_credential_and_fits_the_error_column()
    {
        var summary = new CredentialCheckSummary();
        summary.AddEmptyResult("google-admin", "no customer ID");
        summary.AddFailure("uem-key", CredentialCheckResult.CONNECTION_ERROR);
        Assert.Equal("No valid credentials: google-admin: no customer ID; uem-key: no connection", summary.ToErrorText());
        Assert.Equal(4000, CredentialCheckSummary.Truncate(new string('x', 5000)).Length);
        Assert.Null(CredentialCheckSummary.Truncate(null!));
    }
}
