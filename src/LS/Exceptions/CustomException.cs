using System;

namespace LS.Exceptions
{
    /// <summary>An error whose message is meant for the user.</summary>
    public class CustomException : Exception
    {
        public CustomException(string message) : base(message) { }
        /// <summary>With a detail for the log.</summary>
        public CustomException(string message, string detail) : base(message) { Detail = detail; }
        public string Detail { get; }
    }
}
