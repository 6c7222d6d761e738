using System;
using Ace.Container;
using Microsoft.Extensions.DependencyInjection;


namespace Ace
{
    /// <summary>
    /// Static Container extensions and implementations for auto dependency injection operations.
    /// </summary>
    public static class AliasedContainerExtensions
    {
        /// <summary>
        /// Registers a type with the provided lifetime with an alias.
        /// </summary>
        public static void AddAliasedWithLifetime(this IServiceCollection services, Type serviceType, Type concreteType, string alias, LifetimeScopeEnum lifetime)
        {
            // The alias is recorded before the type is added; an ITypeRegister must already be
            // resolvable from the collection itself.
            RegisterTypeAlias(services, alias, serviceType);
            services.AddWithLifetime(serviceType, concreteType, lifetime);
        }

        /// <summary>
        /// Registers a factory method with the provided lifetime with an alias.
        /// </summary>
        public static void AddAliasedFactoryWithLifetime(this IServiceCollection services, Type serviceType, Func<IServiceProvider, object> factoryMethod, string alias, LifetimeScopeEnum lifetime)
        {
            RegisterTypeAlias(services, alias, serviceType);
            services.AddFactoryWithLifetime(serviceType, factoryMethod, lifetime);
        }


        /// <summary>
        /// Registers the specified type into the dependency container with an alias.
        /// <para>Note: The alias must be unique within the container.</para>
        /// </summary>
        /// <param name="services">The service collection.</param>
        /// <param name="serviceType">The type to register.</param>
        /// <param name="alias">The alias to register the type with.</param>
        public static void MapAlias(this IServiceCollection services, Type serviceType, string alias)
        {
            RegisterTypeAlias(services, alias, serviceType);
        }

        /// <summary>
        /// Registers an instance in the container, which will always
        /// be returned when the registered type is retrieved.
        /// </summary>
        /// <param name="services">The service collection.</param>
        /// <param name="implementationInstance">The instance to register with the container.</param>
        public static void AddAliasedSingletonInstance(this IServiceCollection services, Type serviceType, object implementationInstance, string alias)
        {
            RegisterTypeAlias(services, alias, serviceType);
            services.AddSingletonInstance(serviceType, implementationInstance);
        }

        /// <summary>
        /// Registers the implementation as a singleton under its own type with an alias, then maps
        /// each of the service types onto that same instance.
        /// </summary>
        public static IServiceCollection AddSegregatedSingletonWithAlias(
            this IServiceCollection services,
            Type implementationType,
            string alias,
            params Type[] serviceTypes)
        {
            services.AddAliasedWithLifetime(implementationType, implementationType, alias, LifetimeScopeEnum.Singleton);
            services.MapSegregatedSingleton(implementationType, serviceTypes);
            return services;
        }

        /// <summary>
        /// Returns null when the alias resolves to no type, instead of throwing.
        /// </summary>
        public static object GetAliasedService(
            this IServiceProvider provider,
            string alias)
        {
            var type = ResolveTypeAlias(provider, alias);
            if (type == null)
            {
                return null;
            }

            return provider.GetService(type);
        }

        private static void RegisterTypeAlias(IServiceCollection services, string alias, Type interfaceType)
        {
            // This needs the service collection to also be an IServiceProvider; otherwise
            // AsServiceProvider gives null and resolution fails.
            var reg = services.AsServiceProvider().GetRequiredServiceAsT<ITypeRegister>();
            reg.RegisterAlias(alias, interfaceType);
        }

        private static Type ResolveTypeAlias(IServiceProvider sp, string alias)
        {
            // Throws if no ITypeRegister is registered, because the required-service lookup is
            // used.
            var reg = sp.GetRequiredServiceAsT<ITypeRegister>();
            return reg.ResolveAlias(alias);
        }


        #region Depracated
        [Obsolete("Use AddAliasedWithLifetime")]
        public static void RegisterAliasedWithScope(this IServiceCollection services, Type serviceType, Type implementationType, string alias, LifetimeScopeEnum lifetime)
        {
            services.AddAliasedWithLifetime(serviceType, implementationType, alias, lifetime);
        }

        [Obsolete("Use AddAliasedWithLifetime(Transient)")]
        public static void RegisterAliased(this IServiceCollection services, Type serviceType, Type implementationType, string alias)
        {
            services.AddAliasedWithLifetime(serviceType, implementationType, alias, LifetimeScopeEnum.Transient);
        }

        [Obsolete("Use AddAliasedSingleton")]
        public static void RegisterAliasedSingleton(this IServiceCollection services, Type serviceType, object implementationInstance, string alias)
        {
            services.AddAliasedSingletonInstance(serviceType, implementationInstance, alias);
        }
        #endregion
    }
}
