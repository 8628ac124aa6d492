using Microsoft.Extensions.Logging.Abstractions;
using Miletra.Discovery.Common.Exceptions;
using Miletra.Discovery.Common.License;
using Miletra.Discovery.Common.License.Enums;
using Miletra.Discovery.Common.License.Interfaces;

namespace Miletra.Discovery.Common.Tests;

public class LicenseTests
{
    private sealed class Source(Func<LicenseInformation> get) : ILicenseInformationSource
    {
        public LicenseInformation GetLicenseInformation(LicenseStatus? trialStatus) => get();
        public LicenseInformation GetLicenseInformation() => get();
    }

    private sealed class NoBlacklist(params string[] orders) : ILicenseBlackListChecker
    {
        public bool IsMatch(string key) => orders.Contains(key);
    }

    private sealed class Counter(int count) : ICounter
    {
        public int Count() => count;
    }

    [Theory]
    [InlineData(null)]
    [InlineData("")]
    [InlineData("   ")]
    public void A_missing_key_is_refused(string key)
    {
        var decoder = new LicenseDecoder(NullLogger<ILicenseDecoder>.Instance);
        Assert.Throws<LicenseException>(() => decoder.GetLicenseInformation(key));
    }

    [Fact]
    public void No_key_decodes_into_a_licence()
    {
        // The key format is not in the first commit: any key fails to decode, no licence comes out of it.
        var decoder = new LicenseDecoder(NullLogger<ILicenseDecoder>.Instance);
        Assert.ThrowsAny<Exception>(() => decoder.GetLicenseInformation("ABCD-EFGH-1234-5678"));
    }

    [Fact]
    public void Without_licence_information_the_factory_builds_an_unlicensed_licence_limited_to_five_assets()
    {
        LicenseInformation Fail() => throw new LicenseException("The license key is invalid");
        var atLimit = new MiletraLicenseFactory(new Source(Fail), new NoBlacklist(), new Counter(5), NullLogger<MiletraLicenseFactory>.Instance).Build();
        var overLimit = new MiletraLicenseFactory(new Source(Fail), new NoBlacklist(), new Counter(6), NullLogger<MiletraLicenseFactory>.Instance).Build();

        Assert.Equal(LicenseType.Unlicensed, atLimit.Type);
        Assert.Equal(LicenseStatus.ValidKey, atLimit.Status);
        Assert.False(atLimit.IsOverLimit());
        Assert.True(overLimit.IsOverLimit());
        Assert.True(atLimit.IsAllowedToRun());
    }

    [Theory]
    [InlineData(LicenseType.Standard, 500)]
    [InlineData(LicenseType.Professional, 1000)]
    [InlineData(LicenseType.AssetsLimited, 10000)]
    public void The_edition_sets_the_asset_limit(LicenseType type, int limit)
    {
        var info = new LicenseInformation(DateTime.UtcNow.AddDays(30), type, "ORD-1", "a@b.example", 0, true);
        Assert.False(new MiletraLicense(info, new NoBlacklist(), new Counter(limit)).IsOverLimit());
        Assert.True(new MiletraLicense(info, new NoBlacklist(), new Counter(limit + 1)).IsOverLimit());
    }

    [Fact]
    public void Expired_unauthorized_and_blacklisted_licences_lose_their_rights()
    {
        var expired = new MiletraLicense(new LicenseInformation(DateTime.UtcNow.AddDays(-11), LicenseType.Professional, "ORD-1", "", 0, true), new NoBlacklist(), new Counter(101));
        var unauthorized = new MiletraLicense(new LicenseInformation(DateTime.UtcNow.AddDays(30), LicenseType.Professional, "ORD-2", "", 0, false), new NoBlacklist(), new Counter(50));
        var blacklisted = new MiletraLicense(new LicenseInformation(DateTime.UtcNow.AddDays(30), LicenseType.Professional, " ORD-3 ", "", 0, true), new NoBlacklist("ORD-3"), new Counter(0));

        Assert.Equal(LicenseStatus.ExpiredKey, expired.Status);
        Assert.True(expired.IsOverLimit()); // an expired licence counts 100 assets
        Assert.Equal(LicenseStatus.Unauthorized, unauthorized.Status);
        Assert.False(unauthorized.IsOverLimit());
        Assert.Equal(LicenseStatus.Blacklisted, blacklisted.Status);
        Assert.False(blacklisted.IsAllowedToRun());
    }

    [Fact]
    public void The_cache_holds_the_built_licence()
    {
        var factory = new MiletraLicenseFactory(new Source(() => new LicenseInformation(new DateTime(2030, 1, 1), LicenseType.Trial, "T-1", "", 100, true)),
            new NoBlacklist(), new Counter(0), NullLogger<MiletraLicenseFactory>.Instance);
        var cache = new LicenseCache(factory);
        Assert.False(cache.HasLicense);

        cache.RefreshLicense();

        Assert.True(cache.HasLicense);
        Assert.True(cache.IsTrialLicense);
        Assert.Equal(new DateTime(2030, 1, 1), cache.LicenseEndDate);
        Assert.True(cache.License.HasAccessToFeatures());
    }
}
