/*
 * Keeps registered services in a list and looks them up by exact runtime type, so an interface or
 * base type passed as T never matches. When duplicates exist, the first registered one is
 * returned. A missing service yields default, which TryGetService reports as false.
 */
using System.Collections.Generic;
using System.Linq;

namespace PinAway.Utilities.Services
{
    public class ServiceLocator : IServiceLocator
    {
        readonly List<IService> services;

        public ServiceLocator()
        {
            services = new List<IService>();
        }

        public void Register<T>(T service) where T : IService
        {
            services.Add(service);
        }

        public T GetService<T>() where T : IService
        {
            return (T)services.FirstOrDefault(s => s.GetType() == typeof(T));
        }

        public bool TryGetService<T>(out T service) where T : IService
        {
            service = GetService<T>();
            return service != null;
        }
    }
}
