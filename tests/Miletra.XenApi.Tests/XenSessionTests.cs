using System.Text.Json.Nodes;
using Miletra.XenApi;
using Miletra.XenApi.Json;
using Miletra.XenApi.Model;
using XenServer;

public class XenSessionTests
{
    private static XenServerStub Server(long apiMajor, long apiMinor) => new("root", "secret", new Dictionary<string, Dictionary<string, JsonObject>>
    {
        ["pool"] = new() { ["OpaqueRef:pool-1"] = new JsonObject { ["uuid"] = "p1", ["name_label"] = "lab pool", ["master"] = "OpaqueRef:host-1" } },
        ["host"] = new() { ["OpaqueRef:host-1"] = new JsonObject { ["uuid"] = "h1", ["name_label"] = "xen01", ["API_version_major"] = apiMajor, ["API_version_minor"] = apiMinor } },
        ["VM"] = new()
        {
            ["OpaqueRef:vm-1"] = new JsonObject { ["uuid"] = "v1", ["name_label"] = "web", ["power_state"] = "Running", ["VCPUs_max"] = "4", ["memory_static_max"] = "4294967296" },
            ["OpaqueRef:vm-2"] = new JsonObject { ["uuid"] = "v2", ["name_label"] = "db", ["power_state"] = "Halted", ["is_a_template"] = false },
        },
    });

    [Fact]
    public async Task Logs_in_negotiates_and_reads_records()
    {
        using var server = Server(2, 21);
        using var http = new HttpClient();

        var session = await XenSession.ConnectAsync(http, server.Endpoint, "root", "secret");
        Assert.True(session.IsSuccess);
        await using var xen = session.Value;
        Assert.True(xen.NegotiationResult.IsSuccess);
        Assert.Equal(JsonRpcVersion.V2, xen.NegotiatedVersion);

        var vms = await xen.GetAllRecordsAsync("VM", XenJsonContext.Default.DictionaryXenRefVMVM);
        Assert.True(vms.IsSuccess);
        var web = vms.Value.Values.Single(v => v.NameLabel == "web");
        Assert.Equal((VmPowerState.Running, 4L, 4294967296L, "OpaqueRef:vm-1"), (web.PowerState, web.VCPUsMax, web.MemoryStaticMax, web.OpaqueRef));
        var db = await xen.GetRecordAsync("VM", "OpaqueRef:vm-2", XenJsonContext.Default.VM);
        Assert.Equal(VmPowerState.Halted, db.Value.PowerState);

        Assert.True((await xen.LogoutAsync()).IsSuccess);
        // the login framed as 1.0, everything after the negotiation as 2.0
        Assert.Equal([("session.login_with_password", false), ("pool.get_all_records", false), ("host.get_record", false),
                      ("VM.get_all_records", true), ("VM.get_record", true), ("session.logout", true)], server.Calls);
    }

    [Fact]
    public async Task An_old_host_keeps_json_rpc_1_and_errors_carry_their_codes()
    {
        using var server = Server(1, 10);
        using var http = new HttpClient();

        var refused = await XenSession.ConnectAsync(http, server.Endpoint, "root", "wrong");
        Assert.Equal("SESSION_AUTHENTICATION_FAILED", Assert.IsType<XenApiError>(refused.Errors.Single()).Code);

        await using var xen = (await XenSession.ConnectAsync(http, server.Endpoint, "root", "secret")).Value;
        Assert.Equal(JsonRpcVersion.V1, xen.NegotiatedVersion);
        var missing = await xen.GetRecordAsync("VM", "OpaqueRef:none", XenJsonContext.Default.VM);
        Assert.Equal(["HANDLE_INVALID", "VM", "OpaqueRef:none"], Assert.IsType<XenApiError>(missing.Errors.Single()).Codes);
    }
}
