using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Extension methods for service providers.
    /// </summary>
    [ComVisible(false)]
    public static class ServiceProviderExtension
    {
        /// <summary>
        /// Gets the service of the given type, or <c>null</c> when the provider has none.
        /// </summary>
        [CanBeNull]
        public static T GetService<T>([NotNull] this IServiceProvider serviceProvider) where T : class
        {
            if (serviceProvider == null)
                throw new ArgumentNullException(nameof(serviceProvider));
            return (T)serviceProvider.GetService(typeof(T));
        }
    }
}
