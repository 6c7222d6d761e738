/*
 * Checks registrations by type: lifetimes, factories, fixed instances, segregated singletons and
 * the obsolete Register* forms. The nested types are shared with AliasedContainerTests through its
 * using static. Greeter implements both interfaces, and Greeting takes an IGreeter, so building a
 * Greeting exercises constructor injection from the container.
 */
using System;
using Ace.Container;
using Xunit;
using ServiceContainer = Ace.Container.Container;

namespace Ace.Tests
{
    public class ContainerTests
    {
        public interface IGreeter
        {
        }

        public interface IFarewell
        {
        }

        public class Greeter : IGreeter, IFarewell
        {
        }

        public class Greeting
        {
            public Greeting(IGreeter greeter)
            {
                Greeter = greeter;
            }

            public IGreeter Greeter { get; }
        }

        /// <summary>
        /// xUnit makes a fresh instance per test, so each test registers into an empty container.
        /// </summary>
        private readonly ServiceContainer _container = new ServiceContainer();

        [Fact]
        public void AddWithLifetimeResolvesByLifetime()
        {
            _container.AddWithLifetime(typeof(IGreeter), typeof(Greeter), LifetimeScopeEnum.Singleton);
            _container.AddWithLifetime(typeof(Greeting), typeof(Greeting), LifetimeScopeEnum.Transient);

            // GetRequiredServiceAsT throws InvalidOperationException when nothing is registered,
            // while GetServiceAsT gives null, as the last two asserts check.
            var greeter = _container.GetRequiredServiceAsT<IGreeter>();
            Assert.IsType<Greeter>(greeter);
            Assert.Same(greeter, _container.GetServiceAsT<IGreeter>());
            var greeting = _container.GetServiceAsT<Greeting>();
            Assert.NotSame(greeting, _container.GetServiceAsT<Greeting>());
            // Container.Create builds Greeting with ActivatorUtilities and this container as
            // provider, so its IGreeter argument is the singleton resolved above.
            Assert.Same(greeter, greeting.Greeter);
            Assert.Null(_container.GetServiceAsT<IFarewell>());
            Assert.Throws<InvalidOperationException>(() => _container.GetRequiredServiceAsT<IFarewell>());
        }

        [Fact]
        public void FactoriesAndInstancesResolve()
        {
            var instance = new Greeter();
            var calls = 0;
            _container.AddSingletonInstance(typeof(IFarewell), instance);
            _container.AddSingletonFactory(typeof(IGreeter), p => new Greeter());
            _container.AddTransientFactory(typeof(Greeting), p =>
            {
                calls++;
                return new Greeting(p.GetServiceAsT<IGreeter>());
            });

            Assert.Same(instance, _container.GetService(typeof(IFarewell)));
            // GetService runs the singleton IGreeter factory once and caches the result. The
            // Greeting factory then resolves that same object.
            Assert.Same(_container.GetService(typeof(IGreeter)), _container.GetServiceAsT<Greeting>().Greeter);
            Assert.NotSame(_container.GetService(typeof(Greeting)), _container.GetService(typeof(Greeting)));
            // The counter reaches 3 because each transient resolve runs the factory once: one
            // Greeting through GetServiceAsT and two compared by NotSame.
            Assert.Equal(3, calls);

            // GetService uses the last descriptor registered for a type, so this later factory
            // replaces the instance registered first.
            _container.AddFactoryWithLifetime(typeof(IFarewell), p => new Greeter(), LifetimeScopeEnum.Singleton);
            Assert.NotSame(instance, _container.GetService(typeof(IFarewell)));
        }

        [Fact]
        public void SegregatedSingletonsShareOneObject()
        {
            // The concrete type and each listed interface resolve to one shared object.
            _container.AddSegregatedSingleton(typeof(Greeter), typeof(IGreeter), typeof(IFarewell));

            var greeter = _container.GetService(typeof(Greeter));
            Assert.Same(greeter, _container.GetService(typeof(IGreeter)));
            Assert.Same(greeter, _container.GetService(typeof(IFarewell)));

            var other = new ServiceContainer();
            // The factory form of a segregated singleton also shares one object across all listed
            // interfaces.
            other.AddSegregatedSingletonFactory(p => new Greeter(), typeof(IGreeter), typeof(IFarewell));
            Assert.Same(other.GetService(typeof(IGreeter)), other.GetService(typeof(IFarewell)));
        }

        [Fact]
        public void ObsoleteRegistrationsStillRegister()
        {
#pragma warning disable CS0618
            var instance = new Greeter();
            _container.RegisterSingleton(typeof(IFarewell), instance);
            _container.RegisterWithScope(typeof(IGreeter), typeof(Greeter), LifetimeScopeEnum.Transient);
            // A Singleton factory result is cached per descriptor in the container, so two lookups
            // return the same Greeting. Transient IGreeter above gives a new object each time.
            _container.RegisterFactoryWithScope(typeof(Greeting), p => new Greeting(null), LifetimeScopeEnum.Singleton);

            Assert.Same(instance, _container.GetInstance(typeof(IFarewell)));
            Assert.NotSame(_container.GetInstance(typeof(IGreeter)), _container.GetInstance(typeof(IGreeter)));
            Assert.Same(_container.GetInstance(typeof(Greeting)), _container.GetInstance(typeof(Greeting)));
#pragma warning restore CS0618
        }
    }
}
