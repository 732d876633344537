// Stand-in for Prism's container abstraction (Prism.Ioc) and the Prism container extension
// (Prism.Unity.PrismContainerExtension) over the real Unity container, which Shiny shares.
using System;
using System.Collections.Generic;
using Unity;
using Unity.Lifetime;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        /// <summary>
        /// Has no overload taking (Type, object) parameter overrides, which Prism's container
        /// provider offers, so the view-model factory passes its override straight to Unity.
        /// </summary>
        object Resolve(Type type);
        object Resolve(Type type, string name);
        IContainerProvider CurrentScope { get; }
    }

    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);
        IContainerRegistry RegisterSingleton(Type from, Type to);
        IContainerRegistry Register(Type from, Type to);
        IContainerRegistry Register(Type from, Type to, string name);
        IContainerRegistry Register(Type type, Func<IContainerProvider, object> factory);
        IContainerRegistry RegisterSingleton(Type type, Func<IContainerProvider, object> factory);
        bool IsRegistered(Type type);
        bool IsRegistered(Type type, string name);
    }

    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
        void FinalizeExtension();
    }

    public static class ContainerExtensions
    {
        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));
        public static T Resolve<T>(this IContainerProvider provider, string name) => (T)provider.Resolve(typeof(T), name);
        public static IContainerRegistry Register<T>(this IContainerRegistry registry) => registry.Register(typeof(T), typeof(T));
        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom => registry.Register(typeof(TFrom), typeof(TTo));
        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry) => registry.RegisterSingleton(typeof(T), typeof(T));
        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom => registry.RegisterSingleton(typeof(TFrom), typeof(TTo));
        public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry registry, T instance) => registry.RegisterInstance(typeof(T), instance);
        public static bool IsRegistered<T>(this IContainerRegistry registry) => registry.IsRegistered(typeof(T));
    }
}

namespace Prism.Unity
{
    using Prism.Ioc;

    /// <summary>One Unity container for the whole process (Prism and Shiny register into it).</summary>
    public class PrismContainerExtension : IContainerExtension
    {
        static PrismContainerExtension current;

        public static PrismContainerExtension Current => current ?? (current = new PrismContainerExtension());

        /// <summary>Drops the process-wide container, so a new app run starts empty.</summary>
        public static void Reset() => current = null;

        public PrismContainerExtension() : this(new UnityContainer()) { }

        public PrismContainerExtension(IUnityContainer container)
        {
            Instance = container;
            Instance.RegisterInstance<IContainerExtension>(this);
            Instance.RegisterInstance<IContainerProvider>(this);
            Instance.RegisterInstance<IContainerRegistry>(this);
        }

        public IUnityContainer Instance { get; }

        public IContainerProvider CurrentScope => this;

        public void FinalizeExtension() { }

        public object Resolve(Type type) => Instance.Resolve(type);
        public object Resolve(Type type, string name) => Instance.Resolve(type, name);

        public IContainerRegistry RegisterInstance(Type type, object instance) { Instance.RegisterInstance(type, instance); return this; }
        public IContainerRegistry RegisterSingleton(Type from, Type to) { Instance.RegisterSingleton(from, to); return this; }
        public IContainerRegistry Register(Type from, Type to) { Instance.RegisterType(from, to); return this; }
        public IContainerRegistry Register(Type from, Type to, string name) { Instance.RegisterType(from, to, name); return this; }

        public IContainerRegistry Register(Type type, Func<IContainerProvider, object> factory)
        {
            Instance.RegisterFactory(type, _ => factory(this));
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type type, Func<IContainerProvider, object> factory)
        {
            Instance.RegisterFactory(type, _ => factory(this), new ContainerControlledLifetimeManager());
            return this;
        }

        public bool IsRegistered(Type type) => Instance.IsRegistered(type);
        public bool IsRegistered(Type type, string name) => Instance.IsRegistered(type, name);
    }
}
