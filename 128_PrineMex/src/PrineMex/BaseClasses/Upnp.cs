using System.Collections.Generic;
using PrineMex.Domain.Scanning;

namespace PrineMex.BaseClasses
{
	/// <summary>
	/// Plain holder for the values a device reports over UPnP; every property may be null until
	/// set.
	/// </summary>
	public class Upnp : IUpnp
	{

		public Upnp()
		{
		}

		private string deviceType;

		/// <summary>The type of the deviceUPnP</summary>
		public string DeviceType
		{
			get
			{
				return deviceType;
			}
			set
			{
				deviceType = value;
			}
		}

		private string modelName;

		/// <summary>The device model name</summary>
		public string ModelName
		{
			get
			{
				return modelName;
			}
			set
			{
				modelName = value;
			}
		}

		/// <summary>
		/// Holds the service types the device advertises; left null unless a caller assigns a list.
		/// </summary>
		private List<string> serviceTypeList;

		/// <summary>
		/// The service UUIDs
		/// </summary>
		public List<string> ServiceTypeList
		{
			get
			{
				return serviceTypeList;
			}
			set
			{
				serviceTypeList = value;
			}
		}

		private string friendlyName;

		/// <summary>The UPNP device name</summary>
		public string FriendlyName
		{
			get
			{
				return friendlyName;
			}
			set
			{
				friendlyName = value;
			}
		}

		private string manufacturer;

		/// <summary>Manufacturer of the UPNP device</summary>
		public string Manufacturer
		{
			get
			{
				return manufacturer;
			}
			set
			{
				manufacturer = value;
			}
		}

		private string serialNumber;

		/// <summary>The serial number of the device</summary>
		public string SerialNumber
		{
			get
			{
				return serialNumber;
			}
			set
			{
				serialNumber = value;
			}
		}
	}
}
