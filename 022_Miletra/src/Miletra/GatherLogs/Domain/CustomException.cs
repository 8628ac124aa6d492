#region Using Directives

using System;

#endregion Using Directives

namespace Miletra.GatherLogs.Domain
{
    /// <summary>
    /// Custom Exception.
    /// </summary>
    /// <seealso cref="Exception"/>
    public class CustomException : Exception
    {
        /// <summary>
        /// The data
        /// </summary>
        internal string Data;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="data">The data.</param>
        internal CustomException(string message, string data = "") : base(message)
        {
            Data = data;
        }
    }
}
