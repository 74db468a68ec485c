/*
 * Holds service descriptions keyed by service key or contract name, filled from the framework
 * configuration section when the type is first used and extended through AddService.
 * GetServiceInformation finds an entry, caching misses and fallback results under the requested
 * key, and GetChannel turns that entry into a URI and binding for a cached ChannelFactory. Apart
 * from Initialize, the methods here read and write the dictionary under ServicesLock.
 */
namespace Framework.ServiceLocator.Factories
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Framework.ServiceLocator.Configuration;
    using Framework.ServiceLocator.Models;
    public static class FrameworkConfigClientFactory
    {
        private static readonly object ServicesLock = new object();
        internal static Dictionary<string, IServiceInformation> Services { get; set; }
        [DebuggerNonUserCode]
        static FrameworkConfigClientFactory()
        {
            Initialize();
        }
        internal static void Initialize()
        {
            // Replaces the dictionary, dropping anything added by AddService. An entry with an
            // empty Key is stored under its Contract name; two entries with the same resulting key
            // make Add throw ArgumentException, which inside the static constructor surfaces as
            // TypeInitializationException.
            Services = new Dictionary<string, IServiceInformation>();
            var section = ServiceInformationSection.GetSection();
            if (section != null && section.Services != null)
            {
                for (int index = 0; index < section.Services.Count; index++)
                {
                    var key = string.IsNullOrEmpty(section.Services[index].Key) ? section.Services[index].Contract : section.Services[index].Key;
                    Services.Add(key, section.Services[index]);
                }
            }
        }
        internal static IServiceInformation GetServiceInformation<TContract>(string serviceKey = null)
        {
            // Example: with no serviceKey the key for contract Ns.IOrders is Ns.IOrders; a
            // serviceKey of orders-eu is used as given.
            var key = string.IsNullOrEmpty(serviceKey) ? typeof(TContract).FullName : serviceKey;
            try
            {
                lock (ServicesLock)
                {
                    return Services[key];
                }
            }
            catch (KeyNotFoundException)
            {
                lock (ServicesLock)
                {
                    // Another thread may have stored the key since the miss.
                    IServiceInformation stored;
                    if (Services.TryGetValue(key, out stored))
                    {
                        return stored;
                    }
                    // Falls back to the first entry whose Contract matches the type and, when a
                    // serviceKey was given, whose Key matches it; dictionary order decides among
                    // several.
                    var value = Services.Values.EndpointFirstOrDefault(x =>
                        x != null && x.Contract == typeof(TContract).FullName && (serviceKey == null || x.Key == serviceKey));
                    // Stored under the requested key even when null, so a repeated miss skips the
                    // search.
                    Services[key] = value;
                    return value;
                }
            }
        }
        public static void AddService(IServiceInformation serviceInformation, bool replace, bool validate)
        {
            if (serviceInformation == null)
            {
                throw new ArgumentNullException("serviceInformation");
            }

            if (validate)
            {
                // Validate probes the endpoint over HTTP or checks the local queue, depending on
                // binding type, and throws when the check fails.
                serviceInformation.Validate();
            }

            var key = serviceInformation.Key;
            if (string.IsNullOrEmpty(key))
            {
                key = serviceInformation.Contract;
            }

            lock (ServicesLock)
            {
                // With replace false an existing entry wins and the new one is dropped without
                // notice; a cached miss is no entry.
                if (replace || !Services.ContainsKey(key) || Services[key] == null)
                {
                    Services[key] = serviceInformation;
                }
            }
        }
        public static void AddService(IServiceInformation serviceInformation)
        {
            AddService(serviceInformation, true, true);
        }
        public static void AddService(IServiceInformation serviceInformation, bool replace)
        {
            AddService(serviceInformation, replace, true);
        }
        public static TContract GetChannel<TContract>(string key = null)
        {
            var serviceInformation = GetServiceInformation<TContract>(key);
            if (serviceInformation == null)
            {
                // Also thrown after a cached miss, since the stored null is returned again.
                throw new System.Configuration.ConfigurationErrorsException(
                    string.Format("The service information with key '{0}' and/or contract '{1}' is not found in the framework configuration.  This can be added programmatically with the AddService method or through configuration.", key, typeof(TContract).FullName)); 
            }
            // GetUri returns null when Endpoint or Machine is missing, and ToBinding returns null
            // for an unhandled binding type; either null makes GetChannelFactory throw
            // ArgumentNullException.
            string uri = serviceInformation.GetUri();
            var binding = serviceInformation.Binding ?? serviceInformation.BindingType.ToBinding();
            var factory = ChannelFactoryCache.GetChannelFactory<TContract>(binding, uri);
            return factory.CreateChannel();
        }
    }
}
