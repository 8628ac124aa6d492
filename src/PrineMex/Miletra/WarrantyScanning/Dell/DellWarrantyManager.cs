// The Dell warranty API passes on the shared Miletra account (the job's fallback when the configured key is missing or
// rejected). That account's credentials are the maker's and are not in the code: each pass fails without a request,
// so the job counts a try for every asset sent and stores the error as its status.
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.IDL.Warranty;

namespace Miletra.WarrantyScanning.Dell;

public partial class DellWarrantyManager
{
    private const string NoMiletraCredentials = "The Miletra warranty API credentials are not available.";

    public WarrantyApiResult GetWarrantyDellWithMiletraCredentials(List<DellWarrantyDeviceData> chunk, Delegate log) => new()
    {
        ErrorMessage = NoMiletraCredentials,
        SentAssetIds = chunk.Select(d => d.AssetId).ToList(),
        Warranties = new Dictionary<int, List<Warranty>>()
    };

    public WarrantyApiResult ValidateMiletraCredentials(Delegate log) => new()
    {
        ErrorMessage = NoMiletraCredentials,
        SentAssetIds = new List<int>(),
        Warranties = new Dictionary<int, List<Warranty>>()
    };
}
