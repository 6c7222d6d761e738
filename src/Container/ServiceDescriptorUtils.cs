using System;
using Microsoft.Extensions.DependencyInjection;

namespace Ace.Container
{
    /// <summary>
    /// Static services for creating service descriptors
    /// </summary>
    public static class ServiceDescriptorUtils
    {
        /// <summary>
        /// Describes a service that is built from the concrete type when first resolved.
        /// </summary>
        public static ServiceDescriptor CreateLazyWithLifetime(Type serviceType, Type concreteType, ServiceLifetime lifetime)
        {
            return new ServiceDescriptor(serviceType, concreteType, lifetime);
        }

        /// <summary>
        /// Describes a service that the factory method builds.
        /// </summary>
        public static ServiceDescriptor CreateFactoryWithLifetime(Type serviceType, Func<IServiceProvider, object> factoryMethod, ServiceLifetime lifetime)
        {
            return new ServiceDescriptor(serviceType, factoryMethod, lifetime);
        }

        /// <summary>
        /// Describes a singleton service that is always the given instance.
        /// </summary>
        public static ServiceDescriptor CreateInstancedSingleton(Type serviceType, object implementationInstance)
        {
            return new ServiceDescriptor(serviceType, implementationInstance);
        }
    }
}
