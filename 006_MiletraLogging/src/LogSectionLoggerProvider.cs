using System;
using Microsoft.Extensions.Logging;

namespace Miletra.Logging
{
    /// <summary>
    /// Wraps an <see cref="ILoggerProvider"/> to support hierarchical logging categories with dot-prefixed sections.
    /// </summary>
    /// <remarks>
    /// This provider intercepts <see cref="CreateLogger(string)"/> calls and checks for a predefined prefix.
    /// If the category name starts with the "Miletra.Logging.LogSections" prefix, the prefix is stripped before passing the remainder to the inner provider.
    /// This allows targeting specific logger categories (e.g., "Miletra.Logging.LogSections.Cdp").
    /// </remarks>
    public class LogSectionLoggerProvider : ILoggerProvider
    {
        /// <summary>
        /// The prefix used to identify and remove the hierarchical path from logging category names.
        /// </summary>
        private const string LogSectionPrefix = "Miletra.Logging.LogSections.";

        /// <summary>
        /// The inner logger provider that will handle actual logger creation.
        /// </summary>
        private readonly ILoggerProvider _innerProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogSectionLoggerProvider"/> class.
        /// </summary>
        /// <param name="innerProvider">The inner logger provider to wrap.</param>
        public LogSectionLoggerProvider(ILoggerProvider innerProvider)
        {
            // A null inner provider fails here rather than on the first logger request.
            _innerProvider = innerProvider ?? throw new ArgumentNullException(nameof(innerProvider));
        }

        /// <summary>
        /// Creates a logger with support for hierarchical category name prefixing.
        /// </summary>
        /// <param name="categoryName">
        /// The logging category name. May include a hierarchical prefix (e.g., "Miletra.Logging.LogSections.Cdp")
        /// which will be stripped before passing to the inner provider.
        /// </param>
        /// <returns>An <see cref="ILogger"/> instance from the inner provider.</returns>
        public ILogger CreateLogger(string categoryName)
        {
            // Remove the prefix if present to allow hierarchical logging categories
            if (categoryName.StartsWith(LogSectionPrefix) && categoryName.Length > LogSectionPrefix.Length)
            {
                // Only the prefix is cut and the dot after it is part of it, so
                // "Miletra.Logging.LogSections.Cdp" becomes "Cdp"; nested names keep their own
                // dots. A category equal to the bare prefix is passed on unchanged because the
                // length check requires at least one character after it.
                categoryName = categoryName[LogSectionPrefix.Length..];
            }

            // Categories without the prefix pass through unchanged, so other loggers keep their
            // full names for filtering.
            return _innerProvider.CreateLogger(categoryName);
        }

        /// <summary>
        /// Disposes the wrapper and the inner provider.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The wrapper owns the inner provider, so disposing the wrapper also disposes the
                // provider it was built from, including an instance registered through
                // AddProvider.
                _innerProvider.Dispose();
            }
        }

        /// <summary>
        /// Disposes the wrapper and the inner provider.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
