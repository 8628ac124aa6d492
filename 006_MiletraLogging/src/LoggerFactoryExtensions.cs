using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;

namespace Miletra.Logging
{
    /// <summary>
    /// Provides extension methods for the <see cref="ILoggingBuilder"/> interface.
    /// </summary>
    /// <remarks>
    /// This static class contains methods that add custom logging behavior to an application. It wraps the registered
    /// logger providers in <see cref="LogSectionLoggerProvider"/> instances.
    /// </remarks>
    public static class LoggerFactoryExtensions
    {
        /// <summary>
        /// Wraps the logging providers in the specified <paramref name="builder"/> with a
        /// <see cref="LogSectionLoggerProvider"/> that supports hierarchical section-based filtering of logging categories.
        /// </summary>
        /// <remarks>
        /// This method replaces all existing <see cref="ILoggerProvider"/> services in the builder with instances wrapped by
        /// <see cref="LogSectionLoggerProvider"/>. This enables the use of section-based filtering 
        /// (e.g., Miletra.Logging.LogSections.&lt;Path&gt;) for log categories.
        /// <para>
        /// The method must be called before any logger factory is created from the builder for the wrapping to take effect.
        /// </para>
        /// Throws an <see cref="ArgumentNullException"/> if <paramref name="builder"/> is <c>null</c>.
        /// </remarks>
        /// <param name="builder">The logging builder to modify.</param>
        /// <returns>The same <see cref="ILoggingBuilder"/> instance for chaining.</returns>
        public static ILoggingBuilder WrapLogSectionLoggerProvider(this ILoggingBuilder builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }
            // Matching descriptors are collected first because removing from the service
            // collection while enumerating it would invalidate the enumerator.
            var descriptorsToRemove = new List<ServiceDescriptor>(4);
            foreach (var serviceDescriptor in builder.Services)
            {
                // Only descriptors registered under exactly ILoggerProvider are matched; a
                // provider registered under its concrete type alone is neither wrapped nor
                // removed.
                if (serviceDescriptor.ServiceType == typeof(ILoggerProvider))
                {
                    descriptorsToRemove.Add(serviceDescriptor);
                }
            }
            // With no providers registered there is nothing to wrap and the collection is left
            // untouched.
            if (descriptorsToRemove.Count == 0)
            {
                return builder;
            }
            // Each wrapped descriptor is appended at the end, so running in reverse with
            // remove-then-add keeps the wrapped providers in their original relative order.
            for (var i = descriptorsToRemove.Count - 1; i >= 0; i--)
            {
                var serviceDescriptor = descriptorsToRemove[i];
                // The original descriptor must go, or the container would resolve the same
                // provider twice, once bare and once wrapped.
                builder.Services.Remove(serviceDescriptor);

                //Providers registered via a factory, as an instance (e.g. AddProvider) or as a type are all wrapped at resolution time.
                ServiceDescriptor wrappedDescriptor = serviceDescriptor switch
                {
                    { ImplementationFactory: not null } => ServiceDescriptor.Describe(typeof(ILoggerProvider), sp =>
                        new LogSectionLoggerProvider((ILoggerProvider)serviceDescriptor.ImplementationFactory(sp)), serviceDescriptor.Lifetime),
                    { ImplementationInstance: not null } => ServiceDescriptor.Describe(typeof(ILoggerProvider), _ =>
                        new LogSectionLoggerProvider((ILoggerProvider)serviceDescriptor.ImplementationInstance!), serviceDescriptor.Lifetime),
                    _ => ServiceDescriptor.Describe(typeof(ILoggerProvider), sp =>
                        new LogSectionLoggerProvider((ILoggerProvider)ActivatorUtilities.CreateInstance(sp, serviceDescriptor.ImplementationType!)), serviceDescriptor.Lifetime)
                };
                // The wrapper keeps the original lifetime, so a singleton provider still yields
                // one wrapper per container.
                builder.Services.Add(wrappedDescriptor);
            }
            return builder;
        }
    }
}
