/*
 * An exception whose message names an unreachable URL together with either the HTTP status, shown
 * as number then name such as (404)NotFound, or the causing exception.
 */
using System.Net;

namespace Miletra.OnPremise.AutoUpdate.Utilities.Exceptions
{
    public class NotReachableException : Exception
    {
        public NotReachableException(string url, HttpStatusCode httpStatus) : base($"'{url}' is not reachable: ({(int)httpStatus}){httpStatus}!")
        {
        }
        public NotReachableException(string url, Exception innerException) : base($"'{url}' is not reachable!", innerException)
        {
        }
    }
}
