using Microsoft.Extensions.DependencyInjection;

namespace Ace.Container
{
    /// <summary>
    /// Static services for lifetimes
    /// </summary>
    public static class LifetimeUtils
    {
        /// <summary>
        /// Gives the service lifetime that matches the lifetime scope.
        /// </summary>
        public static ServiceLifetime ToLifetime(LifetimeScopeEnum lifetime)
        {
            return lifetime == LifetimeScopeEnum.Singleton
                ? ServiceLifetime.Singleton
                : ServiceLifetime.Transient;
        }
    }
}
