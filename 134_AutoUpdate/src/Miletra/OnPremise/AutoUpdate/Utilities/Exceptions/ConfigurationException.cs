namespace Miletra.OnPremise.AutoUpdate.Utilities.Exceptions
{

    /// <summary>
    /// Exception thrown when there is a configuration error
    /// </summary>
    public class ConfigurationException : Exception
    {
        /// <summary>
        /// This is the standard trio of exception constructors.
        /// </summary>
        public ConfigurationException() { }
        public ConfigurationException(string message) : base(message) { }
        public ConfigurationException(string message, Exception inner) : base(message, inner) { }
    }
}
