// [SVC-9] The Chrome OS scan (ChromeOsScanningJob) against Google's Admin SDK Directory API: the credential's service-account JSON
// key gets an OAuth token (Google.Apis.Auth: a signed JWT sent to the key's own token_uri, for the Chrome OS devices read-only scope,
// in the name of the Google admin user the credential's username gives), then the customer's Chrome OS devices are listed page by
// page (GET admin/directory/v1/customer/my_customer/devices/chromeos, nextPageToken). The API's base address is the appSetting
// ChromeOsApiUrl (Google's by default). Each device is saved as an asset of type 84 (the console's Chrome OS device, ScannedBy
// ChromeOs), found again by its device id (tblChromeOs.DeviceId) or its MAC, with its tblChromeOs row (tblAssets.ChromeOsId points at
// it) and its recent users, volumes, TPM and active time per day as the console's Chrome OS pages read them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Responses;
using Miletra.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.ChromeOs;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.BL.ChromeOs;

public partial class ChromeOsManager : PrineMex.Utilities.ELinq.IChromeOsManager
{
    private const string Scope = "https://www.googleapis.com/auth/admin.directory.device.chromeos.readonly";
    private const string DevicesPath = "admin/directory/v1/customer/my_customer/devices/chromeos";
    private static readonly System.Net.Http.HttpClient Http = new();

    private readonly IDbContextFactory dbContextFactory;
    private readonly IChromeOsRepository chromeOsRepository;
    private readonly IDateTimeService dateTimeService;

    public ChromeOsManager(IDbContextFactory dbContextFactory, IChromeOsRepository chromeOsRepository, IDateTimeService dateTimeService)
    {
        this.dbContextFactory = dbContextFactory;
        this.chromeOsRepository = chromeOsRepository;
        this.dateTimeService = dateTimeService;
    }

    private static string ApiUrl => ConfigurationReader.GetStringSetting("ChromeOsApiUrl", "https://admin.googleapis.com").TrimEnd('/') + "/";

    /// <summary>SUCCESS when the key gets a token and the device list accepts it; REQUEST_FAILED when the token or the list is refused,
    /// METHOD_NOT_FOUND when the API has no such list, CONNECTION_ERROR when Google (or the address set) cannot be reached.</summary>
    public dynamic IsValidCredential(SystemCredential systemCredential)
    {
        try
        {
            using var response = GetPage(Token(systemCredential.Username, systemCredential.JsonKey), null, 1);
            if (response.IsSuccessStatusCode) return CredentialCheckResult.SUCCESS;
            Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.INFO, $"Credential '{systemCredential.DisplayName}': the Chrome OS device list answered {(int)response.StatusCode}");
            return response.StatusCode == HttpStatusCode.NotFound ? CredentialCheckResult.METHOD_NOT_FOUND : CredentialCheckResult.REQUEST_FAILED;
        }
        catch (Exception ex) when (Unreachable(ex))
        {
            Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.ERROR, $"Credential '{systemCredential.DisplayName}': Google API unreachable: {ex.Message}");
            return CredentialCheckResult.CONNECTION_ERROR;
        }
        catch (Exception ex)
        {
            // a refused token (TokenResponseException: invalid_grant, unauthorized_client …) or a key that is no service-account key
            Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.INFO, $"Credential '{systemCredential.DisplayName}' refused: {ex.Message}");
            return CredentialCheckResult.REQUEST_FAILED;
        }
    }

    /// <summary>All Chrome OS devices of the customer, page by page; a refused page throws.</summary>
    public IEnumerable<PrineMex.Domain.ChromeOs.ChromeOs> ScanTarget(object username, object jsonKey)
    {
        var token = Token(username, jsonKey);
        var devices = new List<PrineMex.Domain.ChromeOs.ChromeOs>();
        string pageToken = null;
        do
        {
            using var response = GetPage(token, pageToken, 200);
            var body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException($"The Chrome OS device list answered {(int)response.StatusCode}: {body}");
            using var page = JsonDocument.Parse(body);
            if (page.RootElement.TryGetProperty("chromeosdevices", out var list))
                devices.AddRange(list.EnumerateArray().Select(ToDevice));
            pageToken = Text(page.RootElement, "nextPageToken");
        } while (!string.IsNullOrEmpty(pageToken));
        Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.INFO, $"{devices.Count} Chrome OS device(s) read from the Google API");
        return devices;
    }

    private static string Token(object username, object jsonKey) =>
        ((ITokenAccess)CredentialFactory.FromJson<ServiceAccountCredential>(Convert.ToString(jsonKey)).ToGoogleCredential()
            .CreateScoped(Scope).CreateWithUser(Convert.ToString(username))).GetAccessTokenForRequestAsync().GetAwaiter().GetResult();

    private static HttpResponseMessage GetPage(string token, string pageToken, int maxResults)
    {
        var url = $"{ApiUrl}{DevicesPath}?projection=FULL&maxResults={maxResults}" + (pageToken == null ? "" : "&pageToken=" + Uri.EscapeDataString(pageToken));
        using var request = new HttpRequestMessage(HttpMethod.Get, url);
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return Http.Send(request);
    }

    private static bool Unreachable(Exception ex) => ex is HttpRequestException { StatusCode: null } or System.Net.Sockets.SocketException or TaskCanceledException
        || ex.InnerException != null && Unreachable(ex.InnerException);

    /// <summary>A device of the API's chromeosdevices list (int64 values come as strings, times as RFC 3339).</summary>
    private static PrineMex.Domain.ChromeOs.ChromeOs ToDevice(JsonElement d)
    {
        var tpm = d.TryGetProperty("tpmVersionInfo", out var t) ? t : default;
        return new PrineMex.Domain.ChromeOs.ChromeOs
        {
            DeviceId = Text(d, "deviceId"), SerialNumber = Text(d, "serialNumber"), Status = Text(d, "status"), Model = Text(d, "model"),
            OsVersion = Text(d, "osVersion"), AnnotatedUser = Text(d, "annotatedUser"), AnnotatedAssetId = Text(d, "annotatedAssetId"),
            BootMode = Text(d, "bootMode"), FirmwareVersion = Text(d, "firmwareVersion"), Meid = Text(d, "meid"), Notes = Text(d, "notes"),
            OrderNumber = Text(d, "orderNumber"), OrgUnitPath = Text(d, "orgUnitPath"), PlatformVersion = Text(d, "platformVersion"),
            WillAutoRenew = d.TryGetProperty("willAutoRenew", out var renew) && renew.ValueKind is JsonValueKind.True or JsonValueKind.False ? renew.GetBoolean() : null,
            LastEnrollmentTime = Time(d, "lastEnrollmentTime"), LastSync = Time(d, "lastSync"), SupportEndDate = Time(d, "supportEndDate"),
            MacAddress = PrineMex.Domain.Scanning.DeviceScanHelpers.NormalizeMac(Text(d, "macAddress") ?? Text(d, "ethernetMacAddress")) is { Length: > 0 } mac ? mac : null,
            IpAddress = Items(d, "lastKnownNetwork").Select(n => Text(n, "ipAddress")).FirstOrDefault(ip => !string.IsNullOrEmpty(ip)),
            RecentUsers = Items(d, "recentUsers").Select(u => Text(u, "email")).Where(e => !string.IsNullOrEmpty(e)).ToList(),
            Volumes = Items(d, "diskVolumeReports").SelectMany(r => Items(r, "volumeInfo")).Select(v => new PrineMex.Domain.ChromeOs.ChromeOsVolume
                { VolumeId = Text(v, "volumeId"), StorageFree = Number(v, "storageFree"), StorageTotal = Number(v, "storageTotal") }).ToList(),
            Tpm = tpm.ValueKind != JsonValueKind.Object ? null : new PrineMex.Domain.ChromeOs.ChromeOsTpm
            {
                Family = Text(tpm, "family"), FirmwareVersion = Text(tpm, "firmwareVersion"), ManufacturerCode = Text(tpm, "manufacturer"),
                SpecLevel = Text(tpm, "specLevel"), ModelNumber = Text(tpm, "tpmModel"), VendorSpecific = Text(tpm, "vendorSpecific"),
            },
            ActiveTimeRanges = Items(d, "activeTimeRanges").Select(r => new PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange
                { Date = DateTime.ParseExact(Text(r, "date"), "yyyy-MM-dd", CultureInfo.InvariantCulture), ActiveTime = Number(r, "activeTime") ?? 0 }).ToList(),
        };
    }

    private static string Text(JsonElement e, string name) =>
        e.TryGetProperty(name, out var v) && v.ValueKind != JsonValueKind.Null ? v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText() : null;

    private static long? Number(JsonElement e, string name) => long.TryParse(Text(e, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : null;

    private static DateTime? Time(JsonElement e, string name) =>
        DateTime.TryParse(Text(e, name), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var time) ? time : null;

    private static IEnumerable<JsonElement> Items(JsonElement e, string name) =>
        e.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.Array ? v.EnumerateArray() : [];

    /// <summary>Saves each device as its asset (made on first sight) with its Chrome OS rows, and logs the asset's scan.</summary>
    public void SaveChromeOsDevices(List<PrineMex.Domain.ChromeOs.ChromeOs> results, Action<Asset, IDbContext> logAsset)
    {
        using var contextManager = new ContextManager(dbContextFactory);
        var context = contextManager.Context;
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(context);
        foreach (var device in results)
        {
            var now = dateTimeService.GetDatabaseDateTime();
            var asset = new Asset { Assettype = AssetTypes.CHROME_OS, Mac = device.MacAddress, IPAddress = device.IpAddress, Lasttried = now,
                AssetName = device.AnnotatedAssetId ?? device.SerialNumber ?? device.DeviceId };
            asset.AssetUnique = string.IsNullOrEmpty(asset.Mac) ? "ChromeOs-" + device.DeviceId : asset.CreateAssetUnique();
            var found = db.ExecuteScalar(conn, "SELECT AssetID FROM tblChromeOs WHERE DeviceId = @DeviceId", db.NewDBParameter("@DeviceId", device.DeviceId))
                        ?? (asset.Mac == null ? null : db.ExecuteScalar(conn, "SELECT AssetID FROM tblAssets WHERE Mac = @Mac ORDER BY AssetID", db.NewDBParameter("@Mac", asset.Mac)));
            asset.Id = found == null || found == DBNull.Value ? 0 : Convert.ToInt32(found);
            SaveAsset(db, conn, asset, device);

            device.AssetId = asset.Id;
            device.LastChanged = now;
            chromeOsRepository.AddOrUpdateAndSave(device, context);
            var chromeOsId = Convert.ToInt32(db.ExecuteScalar(conn, "SELECT ChromeOsId FROM tblChromeOs WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", asset.Id)));
            device.Id = chromeOsId;
            db.ExecuteNonQuery(conn, "UPDATE tblAssets SET ChromeOsId = @ChromeOsId WHERE AssetID = @AssetID",
                db.NewDBParameter("@ChromeOsId", chromeOsId.ToString(CultureInfo.InvariantCulture)), db.NewDBParameter("@AssetID", asset.Id));
            SaveSections(db, conn, chromeOsId, device);
            logAsset(asset, context);
        }
        Logger.LogSection(LogSection.CHROMEOSSCANNING, LogLevel.INFO, $"{results.Count} Chrome OS device(s) saved");
    }

    /// <summary>The device's asset: made on first sight, seen again on each scan; a name, type, serial or model people locked stays.</summary>
    private static void SaveAsset(PrineMex.DL.Infrastructure.DB db, IDbConnection conn, Asset asset, PrineMex.Domain.ChromeOs.ChromeOs device)
    {
        IDbDataParameter[] values =
        [
            db.NewDBParameter("@AssetUnique", asset.AssetUnique), db.NewDBParameter("@AssetName", asset.AssetName), db.NewDBParameter("@Assettype", (int)asset.Assettype),
            db.NewDBParameter("@Mac", asset.Mac), db.NewDBParameter("@IPAddress", asset.IPAddress), db.NewDBParameter("@Scanserver", ServiceStart.ScanConfig.ThisServer),
            db.NewDBParameter("@IPnumeric", (object)PrineMex.Utilities.IpAddresses.IpTools.IPtoIPnumeric(asset.IPAddress) ?? DBNull.Value),
            db.NewDBParameter("@ScannedBy", (int)PrineMex.Domain.Enums.ScannedBy.ChromeOs), db.NewDBParameter("@Lasttried", asset.Lasttried),
            db.NewDBParameter("@Serialnumber", device.SerialNumber), db.NewDBParameter("@Model", device.Model),
        ];
        var assetId = asset.Id;
        if (assetId == 0)
        {
            db.ExecuteInsert(conn, "INSERT INTO tblAssets (AssetUnique, AssetName, Assettype, Mac, IPAddress, IPnumeric, Scanserver, ScannedBy, Firstseen, Lastseen, Lasttried) " +
                "VALUES (@AssetUnique, @AssetName, @Assettype, @Mac, @IPAddress, @IPnumeric, @Scanserver, @ScannedBy, @Lasttried, @Lasttried, @Lasttried)", ref assetId, values);
            db.ExecuteNonQuery(conn, "INSERT INTO tblAssetCustom (AssetID, Serialnumber, Model, State) VALUES (@AssetID, @Serialnumber, @Model, 1)",
                [.. values, db.NewDBParameter("@AssetID", assetId)]);
            asset.Id = assetId;
            return;
        }
        db.ExecuteNonQuery(conn, "UPDATE tblAssets SET AssetName = CASE WHEN Assetnamelock = 1 THEN AssetName ELSE @AssetName END, " +
            "Assettype = CASE WHEN AssetTypeLock = 1 THEN Assettype ELSE @Assettype END, Mac = COALESCE(@Mac, Mac), IPAddress = COALESCE(@IPAddress, IPAddress), IPnumeric = COALESCE(@IPnumeric, IPnumeric), " +
            "Scanserver = @Scanserver, ScannedBy = COALESCE(ScannedBy, 0) | @ScannedBy, Lastseen = @Lasttried, Lasttried = @Lasttried WHERE AssetID = @AssetID",
            [.. values, db.NewDBParameter("@AssetID", assetId)]);
        db.ExecuteNonQuery(conn, "UPDATE tblAssetCustom SET Serialnumber = CASE WHEN SerialnumberLock = 1 THEN Serialnumber ELSE COALESCE(@Serialnumber, Serialnumber) END, " +
            "Model = CASE WHEN ModelLock = 1 THEN Model ELSE COALESCE(@Model, Model) END WHERE AssetID = @AssetID", [.. values, db.NewDBParameter("@AssetID", assetId)]);
    }

    /// <summary>The device's recent users (inserted oldest first: the console shows the highest id as the last user), volumes, TPM and
    /// active time per day, as this scan read them.</summary>
    private static void SaveSections(PrineMex.DL.Infrastructure.DB db, IDbConnection conn, int chromeOsId, PrineMex.Domain.ChromeOs.ChromeOs device)
    {
        IDbDataParameter Id() => db.NewDBParameter("@ChromeOsId", chromeOsId);
        foreach (var table in new[] { "tblChromeOsRecentUsers", "tblChromeOsVolumes", "tblChromeOsTpm", "tblChromeOsActiveTimeRanges" })
            db.ExecuteNonQuery(conn, $"DELETE FROM {table} WHERE ChromeOsId = @ChromeOsId", Id());
        foreach (var email in Enumerable.Reverse(device.RecentUsers))
            db.ExecuteNonQuery(conn, "INSERT INTO tblChromeOsRecentUsers (ChromeOsId, Email) VALUES (@ChromeOsId, @Email)", Id(), db.NewDBParameter("@Email", email));
        foreach (var volume in device.Volumes)
            db.ExecuteNonQuery(conn, "INSERT INTO tblChromeOsVolumes (ChromeOsId, VolumeId, StorageFree, StorageTotal) VALUES (@ChromeOsId, @VolumeId, @StorageFree, @StorageTotal)",
                Id(), db.NewDBParameter("@VolumeId", volume.VolumeId), db.NewDBParameter("@StorageFree", volume.StorageFree), db.NewDBParameter("@StorageTotal", volume.StorageTotal));
        if (device.Tpm is { } tpm)
            db.ExecuteNonQuery(conn, "INSERT INTO tblChromeOsTpm (ChromeOsId, Family, FirmwareVersion, ManufacturerCode, SpecLevel, ModelNumber, VendorSpecific) " +
                "VALUES (@ChromeOsId, @Family, @FirmwareVersion, @ManufacturerCode, @SpecLevel, @ModelNumber, @VendorSpecific)", Id(), db.NewDBParameter("@Family", tpm.Family),
                db.NewDBParameter("@FirmwareVersion", tpm.FirmwareVersion), db.NewDBParameter("@ManufacturerCode", tpm.ManufacturerCode), db.NewDBParameter("@SpecLevel", tpm.SpecLevel),
                db.NewDBParameter("@ModelNumber", tpm.ModelNumber), db.NewDBParameter("@VendorSpecific", tpm.VendorSpecific));
        foreach (var range in device.ActiveTimeRanges)
            db.ExecuteNonQuery(conn, "INSERT INTO tblChromeOsActiveTimeRanges (ChromeOsId, `Date`, ActiveTime) VALUES (@ChromeOsId, @Date, @ActiveTime)",
                Id(), db.NewDBParameter("@Date", range.Date), db.NewDBParameter("@ActiveTime", range.ActiveTime));
    }
}
