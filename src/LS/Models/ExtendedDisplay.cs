namespace LS.Models
{
    /// <summary>The specifications of a monitor model (tblExtendedDisplayUni; an asset points at them by tblAssetCustom.ExtendedDisplayUniId).</summary>
    public class ExtendedDisplay
    {
        public int ExtendedDisplayUniId { get; set; }
        // screen
        public decimal? SizeInInch { get; set; }
        public string MaxResolution { get; set; }
        public string AspectRatio { get; set; }
        public int? ResponseTimeInMs { get; set; }
        public string HDType { get; set; }
        public string DisplayTech { get; set; }
        public int? RefreshRate { get; set; }
        public string Panel { get; set; }
        public decimal? HeightInCm { get; set; }
        public decimal? WidthInCm { get; set; }
        public decimal? DiagonalInCm { get; set; }
        // features
        public bool? HasSpeakers { get; set; }
        public bool? HasCamera { get; set; }
        public bool? HasUsbHub { get; set; }
        // connectivity
        public string UsbUpstream { get; set; }
        public int? NrOfUsbUpstream { get; set; }
        public int? UsbTypeADownstream { get; set; }
        public int? NrOfVga { get; set; }
        public int? NrOfDvi { get; set; }
        public int? NrOfHdmi { get; set; }
        public string HdmiVersion { get; set; }
        public int? NumberOfDisplayPorts { get; set; }
        public string DisplayPortVersion { get; set; }
        public int? SdrPer1000u { get; set; }
        // power
        public string EnergyClass { get; set; }
        public decimal? AverageWattUsage { get; set; }
        public decimal? StandByWattUsage { get; set; }
        public decimal? MaxWattUsage { get; set; }
        public decimal? WattUsageWhenOff { get; set; }
        public decimal? WattPowerSave { get; set; }
        public string AcVoltage { get; set; }
        public string AcFreqInHz { get; set; }
        public decimal? CurrentInA { get; set; }

        public bool HasScreenData => SizeInInch.HasValue || !string.IsNullOrEmpty(MaxResolution) || !string.IsNullOrEmpty(AspectRatio) || ResponseTimeInMs.HasValue ||
                                     !string.IsNullOrEmpty(HDType) || !string.IsNullOrEmpty(DisplayTech) || RefreshRate.HasValue || !string.IsNullOrEmpty(Panel) ||
                                     HeightInCm.HasValue || WidthInCm.HasValue || DiagonalInCm.HasValue;
        public bool HasFeaturesData => HasSpeakers.HasValue || HasCamera.HasValue || HasUsbHub.HasValue;
        public bool HasConnectivityData => !string.IsNullOrEmpty(UsbUpstream) || NrOfUsbUpstream.HasValue || UsbTypeADownstream.HasValue || NrOfVga.HasValue ||
                                           NrOfDvi.HasValue || NrOfHdmi.HasValue || !string.IsNullOrEmpty(HdmiVersion) || NumberOfDisplayPorts.HasValue ||
                                           !string.IsNullOrEmpty(DisplayPortVersion) || SdrPer1000u.HasValue;
        public bool HasPowerData() => !string.IsNullOrEmpty(EnergyClass) || AverageWattUsage.HasValue || StandByWattUsage.HasValue || MaxWattUsage.HasValue ||
                                      WattUsageWhenOff.HasValue || WattPowerSave.HasValue || !string.IsNullOrEmpty(AcVoltage) || !string.IsNullOrEmpty(AcFreqInHz) || CurrentInA.HasValue;
    }
}
