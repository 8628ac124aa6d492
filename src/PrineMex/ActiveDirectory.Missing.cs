// Members of 128's ActiveDirectory that its other files call but 128 lacks.
using System.DirectoryServices.Protocols;
using System.Net;
using PrineMex.Logging;

namespace PrineMex
{
	public partial class ActiveDirectory
	{
		private static string GetAndCacheNetbiosWithCredential(LdapConnection connection, string domainDns, NetworkCredential credential, LogSection logSection) =>
			throw new NotImplementedException("GetAndCacheNetbiosWithCredential is not in the first commit.");
	}
}
