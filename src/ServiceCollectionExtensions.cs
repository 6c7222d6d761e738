using System;
using Microsoft.Extensions.DependencyInjection;
using Ace.Container;

namespace Ace
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Returns null unless the collection object also implements IServiceProvider.
        /// </summary>
        public static IServiceProvider AsServiceProvider(this IServiceCollection services)
        {
            return services as IServiceProvider;
        }

        /// <summary>
        /// Registers a Type defined by 'serviceType' and creates instances based on 'concreteType' and the specified lifetime.
        /// <para>If 'serviceType' and 'concreteType' are the same, the type will be registered as itself.</para>
        /// </summary>
        /// <param name="services">The service collection.</param>
        /// <param name="serviceType">The base type that will be registered.</param>
        /// <param name="concreteType">The derived type that will be instantiated.</param>
        /// <returns>The IServiceCollection so that additional calls can be chained.</returns>
        public static IServiceCollection AddWithLifetime(this IServiceCollection services, Type serviceType, Type concreteType, LifetimeScopeEnum lifetime)
        {
            // Descriptors are added rather than replaced, so registering the same service type
            // again adds another entry next to the first.
            var descriptor = ServiceDescriptorUtils.CreateLazyWithLifetime(serviceType, concreteType, LifetimeUtils.ToLifetime(lifetime));
            services.Add(descriptor);
            return services;
        }

        /// <summary>
        /// Registers a factory function that returns a concrete implementation for the specified Type and lifetime.
        /// </summary>
        /// <param name="services">The service collection.</param>
        /// <param name="serviceType">The base type that will be registered.</param>
        /// <param name="factoryMethod">A function that produces new instances of the base type.</param>
        public static IServiceCollection AddFactoryWithLifetime(this IServiceCollection services, Type serviceType, Func<IServiceProvider, object> factoryMethod, LifetimeScopeEnum lifetime)
        {
            var descriptor = ServiceDescriptorUtils.CreateFactoryWithLifetime(serviceType, factoryMethod, LifetimeUtils.ToLifetime(lifetime));
            services.Add(descriptor);
            return services;
        }

        /// <summary>
        /// Registers an instance in the container, which will always
        /// be returned when the registered type is retrieved.
        /// </summary>
        /// <param name="services">The service collection.</param>
        /// <param name="serviceType">The service type To register.</param>
        /// <param name="implementationInstance">The instance to register with the container.</param>
        /// <returns>The modified service collection instance.</returns>
        public static IServiceCollection AddSingletonInstance(this IServiceCollection services, Type serviceType, object implementationInstance)
        {
            var descriptor = ServiceDescriptorUtils.CreateInstancedSingleton(serviceType, implementationInstance);
            services.Add(descriptor);
            return services;
        }

        public static IServiceCollection AddSingletonFactory(this IServiceCollection services, Type serviceType, Func<IServiceProvider, object> factoryMethod)
        {
            services.AddFactoryWithLifetime(serviceType, factoryMethod, LifetimeScopeEnum.Singleton);
            return services;
        }

        public static IServiceCollection AddSegregatedSingleton(
            this IServiceCollection services,
            Type implementationType,
            params Type[] serviceTypes)
        {
            // The implementation type is registered as itself so that every mapped interface
            // resolves to this one instance.
            services.AddSingleton(implementationType, implementationType);
            services.MapSegregatedSingleton(implementationType, serviceTypes);
            return services;
        }

        public static IServiceCollection AddSegregatedSingletonFactory(
            this IServiceCollection services,
            Func<IServiceProvider, object> factoryMethod,
            Type serviceType,
            params Type[] serviceTypes)
        {
            // Here the factory's own service type acts as the base, and the extra types are
            // forwarded to whatever it returns.
            services.AddSingletonFactory(serviceType, factoryMethod);
            services.MapSegregatedSingleton(serviceType, serviceTypes);
            return services;
        }

        public static IServiceCollection MapSegregatedSingleton(
            this IServiceCollection services,
            Type baseType,
            params Type[] serviceTypes)
        {
            // With no service types only the base registration remains.
            if(ArrayUtils.IsNullOrEmpty(serviceTypes))
            {
                return services;
            }

            var factory = new Func<IServiceProvider, object>(
                (p =>
                {
                    // Each mapped type resolves the base type from the provider, so all of them
                    // share the base's single instance instead of creating their own.
                    return p.GetRequiredService(baseType);
                }));

            foreach (var type in serviceTypes)
            {
                services.AddSingletonFactory(type, factory);
            }

            return services;
        }

        public static IServiceCollection AddTransientFactory(this IServiceCollection services, Type baseType, Func<IServiceProvider, object> typeFactory)
        {
            services.AddFactoryWithLifetime(baseType, typeFactory, LifetimeScopeEnum.Transient);
            return services;
        }

        #region Deprecated
        [Obsolete("Use AddSingleton")]
        public static void RegisterSingleton(this IServiceCollection services, Type baseType, object implementationInstance)
        {
            services.AddSingletonInstance(baseType, implementationInstance);
        }

        [Obsolete("Use AddWithLifetime")]
        public static void RegisterWithScope(this IServiceCollection services, Type baseType, Type concreteType, LifetimeScopeEnum lifetime)
        {
            services.AddWithLifetime(baseType, concreteType, lifetime);
        }

        [Obsolete("Use AddFactoryWithLifetime")]
        public static void RegisterFactoryWithScope(this IServiceCollection services, Type baseType, Func<IServiceProvider, object> factoryMethod, LifetimeScopeEnum lifetime)
        {
            services.AddFactoryWithLifetime(baseType, factoryMethod, lifetime);
        }
        #endregion
    }


}
