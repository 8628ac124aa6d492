// Members of 128's ServiceStart that its other files call but 128 lacks.
internal sealed partial class ServiceStart
{
    /// <summary>The caches and repositories 128's older code reaches as ServiceStart.Repositories2: the scan configuration holds them.</summary>
    public static PrineMex.BL.IScanConfig Repositories2 => ScanConfig;

    /// <summary>Started on the first run of an Inventory Analyzer install; its code is not in the first commit.</summary>
    private void StartLicenseManagerServiceFromDpa() =>
        throw new NotImplementedException("StartLicenseManagerServiceFromDpa is not in the first commit.");
}
