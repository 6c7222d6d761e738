/*
 * Checks the container's alias registrations. Services added under an alias must resolve through
 * GetAliasedService to the same objects that resolution by type gives. Factory, instance, mapped,
 * segregated and obsolete registrations are all covered. Each test starts from the field's
 * container, with a TypeRegister singleton added in the constructor, since TypeRegister is what
 * maps aliases to types.
 */
using System;
using Ace.Container;
using Xunit;
using static Ace.Tests.ContainerTests;
using ServiceContainer = Ace.Container.Container;

namespace Ace.Tests
{
    public class AliasedContainerTests
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so no registration leaks from one test
        /// into another.
        /// </summary>
        private readonly ServiceContainer _container = new ServiceContainer();

        public AliasedContainerTests()
        {
            _container.AddSingletonInstance(typeof(ITypeRegister), new TypeRegister());
        }

        [Fact]
        public void ServicesResolveByAlias()
        {
            _container.AddAliasedWithLifetime(typeof(IGreeter), typeof(Greeter), "greeter", LifetimeScopeEnum.Singleton);

            var greeter = _container.GetAliasedService("greeter");
            Assert.IsType<Greeter>(greeter);
            // The Singleton lifetime means the alias and the service type hand back one shared
            // object.
            Assert.Same(greeter, _container.GetService(typeof(IGreeter)));
            Assert.Null(_container.GetAliasedService("unknown"));
            // Reusing the alias "greeter" for another type must throw ArgumentException, which is
            // what Dictionary.Add in TypeRegister.RegisterAlias does on a duplicate key.
            Assert.Throws<ArgumentException>(() => _container.MapAlias(typeof(IFarewell), "greeter"));
        }

        [Fact]
        public void FactoriesInstancesAndMappedAliasesResolve()
        {
            var farewell = new Greeter();
            _container.AddAliasedSingletonInstance(typeof(IFarewell), farewell, "farewell");
            _container.AddAliasedFactoryWithLifetime(typeof(IGreeter), p => new Greeter(), "greeter", LifetimeScopeEnum.Transient);
            _container.AddWithLifetime(typeof(Greeting), typeof(Greeting), LifetimeScopeEnum.Transient);
            // MapAlias names a type that was registered without an alias. Greeting's constructor
            // needs an IGreeter, which the aliased factory above supplies.
            _container.MapAlias(typeof(Greeting), "greeting");

            Assert.Same(farewell, _container.GetAliasedService("farewell"));
            // A Transient factory runs again on every resolution, so two lookups by the same alias
            // give different objects.
            Assert.NotSame(_container.GetAliasedService("greeter"), _container.GetAliasedService("greeter"));
            Assert.IsType<Greeting>(_container.GetAliasedService("greeting"));
        }

        [Fact]
        public void SegregatedSingletonWithAliasSharesOneObject()
        {
            // One Greeter is registered for its own type and both interfaces. Every lookup route,
            // by alias or by any of the three types, must give the same object.
            _container.AddSegregatedSingletonWithAlias(typeof(Greeter), "greeter", typeof(IGreeter), typeof(IFarewell));

            var greeter = _container.GetAliasedService("greeter");
            Assert.Same(greeter, _container.GetService(typeof(Greeter)));
            Assert.Same(greeter, _container.GetService(typeof(IGreeter)));
            Assert.Same(greeter, _container.GetService(typeof(IFarewell)));
        }

        [Fact]
        public void ObsoleteAliasedRegistrationsStillRegister()
        {
#pragma warning disable CS0618
            var farewell = new Greeter();
            _container.RegisterAliasedSingleton(typeof(IFarewell), farewell, "farewell");
            _container.RegisterAliased(typeof(IGreeter), typeof(Greeter), "greeter");
            // With Singleton scope, both lookups of "single" give one object, whereas
            // RegisterAliased above gives a new Greeter each time.
            _container.RegisterAliasedWithScope(typeof(Greeter), typeof(Greeter), "single", LifetimeScopeEnum.Singleton);
#pragma warning restore CS0618

            Assert.Same(farewell, _container.GetAliasedService("farewell"));
            Assert.NotSame(_container.GetAliasedService("greeter"), _container.GetAliasedService("greeter"));
            Assert.Same(_container.GetAliasedService("single"), _container.GetAliasedService("single"));
        }
    }
}
