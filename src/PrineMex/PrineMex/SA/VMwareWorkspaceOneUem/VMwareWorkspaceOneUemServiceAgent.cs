// [SVC-9] The Workspace ONE UEM (AirWatch) REST API calls of the scan, at the server URL of the credential (tsysCredentials.ApiURL):
// Basic authentication, the API key in the aw-tenant-code header, JSON answers. The organization groups search
// (GET api/system/groups/search, paged by page/pagesize, "LocationGroups" with Page, PageSize and Total; 204 when none match).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.VMwareWorkspaceOneUem;

namespace Miletra.PassiveScanning.Domain.Parsers;

public partial interface IVMwareWorkspaceOneUemServiceAgent
{
    /// <summary>The status the API answers these credentials with (one organization group asked for); throws HttpRequestException
    /// (or TaskCanceledException on its timeout) when the server can't be reached.</summary>
    HttpStatusCode CheckCredential(string basicAuth, string apiUrl, string apiKey);

    /// <summary>All organization groups the credentials see, page by page; a refused or failed page throws VMwareWorkspaceOneUemException.</summary>
    List<VMwareWorkspaceOneUemOrganizationGroup> SearchOrganizationGroups(string basicAuth, string apiUrl, string apiKey);
}

public partial class VMwareWorkspaceOneUemServiceAgent : IVMwareWorkspaceOneUemServiceAgent
{
    private const int PageSize = 500;
    private static readonly HttpClient Client = new() { Timeout = TimeSpan.FromSeconds(60) };

    public HttpStatusCode CheckCredential(string basicAuth, string apiUrl, string apiKey)
    {
        using var response = Get(basicAuth, apiUrl, apiKey, "system/groups/search?page=0&pagesize=1");
        return response.StatusCode;
    }

    public List<VMwareWorkspaceOneUemOrganizationGroup> SearchOrganizationGroups(string basicAuth, string apiUrl, string apiKey)
    {
        var groups = new List<VMwareWorkspaceOneUemOrganizationGroup>();
        for (var page = 0; ; page++)
        {
            var answer = Read(basicAuth, apiUrl, apiKey, $"system/groups/search?page={page}&pagesize={PageSize}");
            var rows = answer?["LocationGroups"]?.AsArray();
            if (rows == null || rows.Count == 0) return groups;
            foreach (var row in rows)
                groups.Add(new VMwareWorkspaceOneUemOrganizationGroup
                {
                    OrganizationGroupId = Id(row["Id"]),
                    Name = (string)row["Name"],
                    GroupId = (string)row["GroupId"],
                    LocationGroupType = (string)row["LocationGroupType"],
                    Uuid = (string)row["Uuid"],
                });
            if (groups.Count >= ((int?)answer["Total"] ?? 0)) return groups;
        }
    }

    /// <summary>An id as the API writes it: <c>{"Value": 570}</c>, or the number itself.</summary>
    private static int Id(JsonNode node) => node is JsonObject o ? (int)o["Value"] : (int)node;

    /// <summary>The JSON of a successful answer; null for 204 (nothing matched).</summary>
    private static JsonNode Read(string basicAuth, string apiUrl, string apiKey, string path)
    {
        using var response = Get(basicAuth, apiUrl, apiKey, path);
        if (response.StatusCode == HttpStatusCode.NoContent) return null;
        var body = Task.Run(() => response.Content.ReadAsStringAsync()).GetAwaiter().GetResult();
        if (!response.IsSuccessStatusCode)
            throw new VMwareWorkspaceOneUemException($"The VMware Workspace One UEM (AirWatch) API answered {(int)response.StatusCode} ({response.ReasonPhrase}) to {path}");
        return JsonNode.Parse(body);
    }

    private static HttpResponseMessage Get(string basicAuth, string apiUrl, string apiKey, string path)
    {
        // the server URL is the console's "Server URL", with or without its /api
        var baseUrl = apiUrl.Trim().TrimEnd('/');
        if (!baseUrl.EndsWith("/api", StringComparison.OrdinalIgnoreCase)) baseUrl += "/api";
        var request = new HttpRequestMessage(HttpMethod.Get, baseUrl + "/" + path);
        request.Headers.Authorization = new AuthenticationHeaderValue("Basic", basicAuth);
        request.Headers.Add("aw-tenant-code", apiKey);
        request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        return Task.Run(() => Client.SendAsync(request)).GetAwaiter().GetResult();
    }
}
