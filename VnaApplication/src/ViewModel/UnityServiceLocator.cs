/*
 * Adapts a Unity container to the CommonServiceLocator IServiceLocator interface. Every method
 * forwards directly to the container's Resolve or ResolveAll, with the key selecting a named
 * registration, so resolution failures propagate from Unity unchanged. GetService routes through
 * GetInstance(Type), which covers the IServiceProvider lookup.
 */
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;

namespace VnaApplication.ViewModel
{
    public class UnityServiceLocator : IServiceLocator
    {
        private readonly IUnityContainer _unityContainer;

        public UnityServiceLocator(IUnityContainer unityContainer)
        {
            _unityContainer = unityContainer;
        }

        public object GetInstance(Type serviceType)
        {
            return _unityContainer.Resolve(serviceType);
        }

        public object GetInstance(Type serviceType, string key)
        {
            return _unityContainer.Resolve(serviceType, key);
        }

        public IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return _unityContainer.ResolveAll(serviceType);
        }

        public TService GetInstance<TService>()
        {
            return _unityContainer.Resolve<TService>();
        }

        public TService GetInstance<TService>(string key)
        {
            return _unityContainer.Resolve<TService>(key);
        }

        public IEnumerable<TService> GetAllInstances<TService>()
        {
            return _unityContainer.ResolveAll<TService>();
        }

        /// <summary>
        /// IServiceProvider entry point; it behaves exactly like GetInstance(Type) with no key.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return GetInstance(serviceType);
        }
    }
}
