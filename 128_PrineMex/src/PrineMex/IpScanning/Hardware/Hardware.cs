using System;
using System.Linq;
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities;

namespace PrineMex.IpScanning.Hardware
{
    /// <summary>Class for scanning special hardware</summary>
	public static class Hardware
	{
		/// <summary>Check and scan the hardware which needs special scanning</summary>
		/// <param name="myScanningAsset">The actual scanningAsset object</param>
		/// <param name="scanConfig">Configuration Object</param>
		/// <param name="dateTimeService">The DateTime service</param>
		public static void CheckSpecialHardware(IScanningAsset myScanningAsset, IScanConfig scanConfig, IDateTimeService dateTimeService)
		{
			// Issuers and subjects are flattened once from every HTTP response so each fingerprint
			// check can reuse the same lists.
			var certIssuers = myScanningAsset.HttpData.SelectMany(e => e.HttpsCertificateIssuers).ToList();
			var certSubjects = myScanningAsset.HttpData.SelectMany(e => e.HttpsCertificateSubjects).ToList();
			// Order matters: the first detector that returns true decides the device and stops the
			// rest, so an earlier match hides any later one.
			if (SonosChecker.DetectSonos(myScanningAsset))
			{
			    return;
			}

		    if (SipDeviceDetector.IdentifyPhoneAsset(myScanningAsset, scanConfig, dateTimeService, certIssuers, certSubjects))
		    {
		        return;
		    }

		    if (Ups.CheckUps(myScanningAsset))
		    {
		        return;
		    }

		    if (DeviceFingerprints.TryIdentifyHpIlo(myScanningAsset))
		    {
		        return;
		    }

		    if (DeviceFingerprints.TryIdentifyCisco(myScanningAsset, certSubjects))
		    {
		        return;
		    }

		    if (DeviceFingerprints.TryIdentifyIbmImm(myScanningAsset, certIssuers))
		    {
		        return;
		    }

		    if (DeviceFingerprints.TryIdentifyXenServer(myScanningAsset))
		    {
		        return;
		    }

		    if (DeviceFingerprints.TryIdentifyDellIdrac(myScanningAsset, certIssuers))
		    {
		        return;
		    }

		    if (DeviceFingerprints.TryIdentifyWindowsCe(myScanningAsset))
		    {
		        return;
		    }

		    if (DeviceFingerprints.TryIdentifyNetApp(myScanningAsset))
		    {
		        return;
		    }

		    if (DeviceFingerprints.TryIdentifyHpBladeOa(myScanningAsset, certIssuers))
		    {
		        return;
		    }

		    if (DeviceFingerprints.TryIdentifyAmxSpx(myScanningAsset))
		    {
		        return;
		    }

		    if (DeviceFingerprints.TryIdentifySynology(myScanningAsset, certIssuers))
		    {
		        return;
		    }

		    if (DeviceFingerprints.TryIdentifyChromecast(myScanningAsset, certIssuers))
		    {
		        return;
		    }

		    // The FTP camera check runs last, only when no other fingerprint matched, and its
		    // result is not used here.
		    FtpChecks.CheckCamera(myScanningAsset);
		}
	}
}
