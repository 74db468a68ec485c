/*
 * Creates channels from the endpoints in the system.serviceModel/client configuration section.
 * Initialize reads every endpoint's name, contract and address into a list once, when the type is
 * first used, and GetChannel picks one by name or by contract and builds a channel through the
 * cached configuration-name ChannelFactory.
 */
namespace Framework.ServiceLocator.Factories
{
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.ServiceModel.Configuration;
    using Framework.ServiceLocator.Models;
    public static class ServiceModelConfigClientFactory
    {
        internal static List<ServiceInformation> Services { get; set; }

        [DebuggerNonUserCode]
        static ServiceModelConfigClientFactory()
        {
            Initialize();
        }

        public static void Initialize()
        {
            Services = LoadEndpointAddresses();
        }

        public static T GetChannel<T>(string key = null)
        {
            ServiceInformation service;
            if (!string.IsNullOrEmpty(key))
            {
                // More than one match raises ConfigurationErrorsException from
                // EndpointSingleOrDefault; no match gives null and the error below.
                service = Services.EndpointSingleOrDefault(x => x != null && x.Key == key, key);
            }
            else
            {
                service = Services.EndpointSingleOrDefault(x => x != null && x.Contract == typeof(T).FullName, typeof(T).FullName);
            }

            if (service == null || service.Endpoint == null)
            {
                throw new ConfigurationErrorsException(string.Format("Could not find endpoint with contract '{0}'{1}.", typeof(T).FullName, string.IsNullOrEmpty(key) ? "" : string.Format(" and name '{0}'", key)));
            }

            // The endpoint's name serves as the configuration name, so an unnamed endpoint makes
            // GetChannelFactory throw ArgumentNullException.
            var factory = ChannelFactoryCache.GetChannelFactory<T>(service.Key, service.Endpoint);
            return factory.CreateChannel();
        }

        internal static List<ServiceInformation> LoadEndpointAddresses()
        {
            var serviceEndpoints = new List<ServiceInformation>();
            var clientSection = GetClientSection();
            // A missing client section gives an empty list, so every GetChannel then fails with
            // the not-found error.
            if (clientSection != null)
            {
                foreach (ChannelEndpointElement endpoint in clientSection.Endpoints)
                {
                    serviceEndpoints.Add(new ServiceInformation
                    {
                        Contract = endpoint.Contract,
                        Endpoint = endpoint.Address==null?null:endpoint.Address.ToString(),
                        Key = endpoint.Name
                    });
                }
            }
            return serviceEndpoints;
        }

        internal static ClientSection GetClientSection()
        {
            return ConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;
        }
    }
}
