using Microsoft.Extensions.DependencyInjection;
using System;

namespace Ace
{
    public static class ServiceProviderExtensions
    {
        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        public static T GetServiceAsT<T>(this IServiceProvider serviceProvider)
        {
            return (T)serviceProvider.GetService(typeof(T));
        }

        /// <summary>
        /// Gets the required service of type T from the provider.
        /// </summary>
        public static T GetRequiredServiceAsT<T>(this IServiceProvider serviceProvider)
        {
            return (T)serviceProvider.GetRequiredService(typeof(T));
        }

        [Obsolete("Use GetService(System.Type)", false)]
        public static object GetInstance(this IServiceProvider provider, Type serviceType)
        {
            return provider.GetService(serviceType);
        }
    }
}
