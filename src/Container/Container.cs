using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;

namespace Ace.Container
{
    /// <summary>
    /// A service collection that also resolves what is registered into it. The last descriptor
    /// registered for a type wins.
    /// </summary>
    public class Container : List<ServiceDescriptor>, IContainer
    {
        /// <summary>
        /// The first object each Singleton descriptor gave.
        /// </summary>
        private readonly Dictionary<ServiceDescriptor, object> _singletons = new Dictionary<ServiceDescriptor, object>();

        public IContainerOptions Options { get; set; }

        /// <summary>
        /// Gives the service registered for the type, or null when none is.
        /// </summary>
        public object GetService(Type serviceType)
        {
            var descriptor = FindLast(d => d.ServiceType == serviceType);
            if (descriptor == null)
            {
                return null;
            }
            if (descriptor.ImplementationInstance != null)
            {
                return descriptor.ImplementationInstance;
            }
            if (descriptor.Lifetime != ServiceLifetime.Singleton)
            {
                return Create(descriptor);
            }
            if (!_singletons.TryGetValue(descriptor, out var instance))
            {
                instance = Create(descriptor);
                _singletons[descriptor] = instance;
            }

            return instance;
        }

        /// <summary>
        /// Calls the descriptor's factory, or builds its type with constructor arguments resolved
        /// from this container.
        /// </summary>
        private object Create(ServiceDescriptor descriptor)
        {
            if (descriptor.ImplementationFactory != null)
            {
                return descriptor.ImplementationFactory(this);
            }

            return ActivatorUtilities.CreateInstance(this, descriptor.ImplementationType);
        }
    }
}
