/*
 * A serializable exception carrying a message and an optional inner exception, plus the protected
 * constructor used to rebuild it from serialized data.
 */
using System.Runtime.Serialization;

namespace Miletra.OnPremise.AutoUpdate.Utilities.Exceptions
{
    [Serializable]
    public class ApiException : Exception
    {
        public ApiException(string message) : base(message)
        {
        }
        public ApiException(string message, Exception innerException) : base(message, innerException)
        {
        }
        /// <summary>
        /// Marked obsolete so that direct calls raise a compiler warning. It only forwards the
        /// serialized data to the base constructor.
        /// </summary>
        [Obsolete("Base constructor for serialization purposes only. Do not use in code.")]
        protected ApiException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
