namespace Miletra.Scanning.Components.ScanJob
{
    /// <summary>The parameters of a scanning target; the scanning actions page makes one per request and reads none of it.</summary>
    public class ScanningTargetParameters { }
}
